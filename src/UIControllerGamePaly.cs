/*
 * Pause and resume toggle the pause panel and Time.timeScale, other buttons load GamePlay or
 * MainMenu, and Next moves to the following level in place.
 */
using UnityEngine;

public class UIControllerGamePaly : MonoBehaviour
{
	public GameObject GamePause;

	public GameObject levels;

	private int currentLevel;

	public GameObject levelCompleted;

	public GameObject Shephered;

	public GameObject StartLevels;

	public GameObject GameControllerobj;

	public float[] levelTime;

	public void OnPauseButtonDown()
	{
		// A timeScale of 0 also stops GameControllerScript's countdown, which scales by deltaTime.
		Time.timeScale = 0f;
		GamePause.SetActive(true);
	}

	public void OnResumeButtonDown()
	{
		Time.timeScale = 1f;
		GamePause.SetActive(false);
	}

	public void OnRestartButtonDown()
	{
		Application.LoadLevel("GamePlay");
	}

	public void OnHomeButtonDown()
	{
		Application.LoadLevel("MainMenu");
	}

	public void OnReplayButtonDown()
	{
		Application.LoadLevel("GamePlay");
	}

	public void OnMainMenuButtonDown()
	{
		Application.LoadLevel("MainMenu");
	}

	public void OnMoreGames()
	{
		Application.OpenURL(string.Empty);
	}

	/// <summary>
	/// Advances without reloading the scene. At level 2 it hides child 1, shows child 2 and unlocks
	/// level 3. unLockedLevel is never lowered, and on the last level there is no next child, so
	/// this does nothing.
	/// </summary>
	public void OnNextButtonDown()
	{
		currentLevel = PlayerPrefs.GetInt("loadlevel");
		if (currentLevel >= levels.transform.childCount)
		{
			return;
		}
		Debug.Log(currentLevel + " = Next button clicked");
		// loadlevel is 1-based, so child currentLevel-1 is the level just finished and child
		// currentLevel is the next one.
		levels.transform.GetChild(currentLevel - 1).gameObject.SetActive(false);
		PlayerPrefs.SetInt("unLockedLevel", Mathf.Max(PlayerPrefs.GetInt("unLockedLevel"), currentLevel + 1));
		PlayerPrefs.SetInt("loadlevel", currentLevel + 1);
		levels.transform.GetChild(currentLevel).gameObject.SetActive(true);
		Shephered.transform.position = StartLevels.transform.GetChild(currentLevel).position;
		levelCompleted.SetActive(false);
		// Gives GameControllerScript the next level's duration and refills its bar to 1, so the
		// countdown restarts full without a scene reload.
		GameControllerobj.transform.GetComponent<GameControllerScript>().timecount2 = levelTime[currentLevel];
		GameControllerobj.transform.GetComponent<GameControllerScript>().timecount = 1f;
	}
}
