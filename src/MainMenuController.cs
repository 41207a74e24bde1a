/*
 * Awake loads the ad network before Start shows an interstitial. The buttons open LevelSelection,
 * open URLs, quit, or reload MainMenu.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	private void Awake()
	{
		AdNetwork.loadAdNetwork();
	}

	private void Start()
	{
		HZInterstitialAd.show(string.Empty);
	}

	public void OnPlay()
	{
		Application.LoadLevel("LevelSelection");
	}

	public void OnMoreGames()
	{
		Application.OpenURL(string.Empty);
	}

	public void OnRateUs()
	{
		Application.OpenURL(string.Empty);
	}

	public void OnExitYesButtonDown()
	{
		Application.Quit();
	}

	public void OnExitNoButtonDown()
	{
		Application.LoadLevel("MainMenu");
	}
}
