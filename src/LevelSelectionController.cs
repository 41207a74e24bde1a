/*
 * Shows an ad on entry, hides lock overlays for unlocked levels, and loads GamePlay with the
 * chosen level stored in PlayerPrefs.
 */
using UnityEngine;

public class LevelSelectionController : MonoBehaviour
{
    public GameObject levels;

    public int totalLevels;

    private int unlockedLevel;
    /// <summary>
    /// Static, so it survives scene loads. Starting at 2 means the first visit shows Chartboost and
    /// later visits alternate with AdMob.
    /// </summary>
    private static int showAds = 2;
    public void OnBackBtnDown()
    {
        Application.LoadLevel("MainMenu");
    }

    private void Start()
    {
        if (showAds % 2 == 0)
        {
            AdNetwork.showChartboost();
        }
        else
        {
            AdNetwork.showAdMobInterstitial();
        }
        showAds++;
        // A missing key reads as 0, so level 1 is unlocked by default.
        if (PlayerPrefs.GetInt("unLockedLevel") == 0)
        {
            PlayerPrefs.SetInt("unLockedLevel", 1);
        }
        unlockedLevel = PlayerPrefs.GetInt("unLockedLevel");
        // With unLockedLevel 3, this hides the first child of level entries 1 and 2.
        for (int i = 1; i < unlockedLevel; i++)
        {
            levels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
        Debug.Log("=====> " + unlockedLevel);
    }

    public void OnLevels(int levelNo)
    {
        Debug.Log(levelNo + "=====> " + unlockedLevel);
        if (levelNo <= unlockedLevel)
        {
            PlayerPrefs.SetInt("loadlevel", levelNo);
            Application.LoadLevel("GamePlay");
        }
    }
}
