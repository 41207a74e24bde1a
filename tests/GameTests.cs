/*
 * Checks whole play sessions through the same command lines that Program.Run reads. xUnit builds a
 * new GameTests for each test, and the constructor redirects console output into log, clears
 * PlayerPrefs, resets timeScale and calls Program.Start, so each test begins on a freshly built
 * MainMenu. Tests then find objects by rooted path and check their state, PlayerPrefs values and
 * the logged lines. Screen.width and Application.platform are static and outlive a test, so the
 * tests that change them set them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game through the example's input lines and scenes, as a user does.
/// </summary>
public class GameTests
{
	/// <summary>
	/// At (160,224) the stick reads full forward and at (160,96) full back: forward for one second,
	/// then back for two, from the start toward the first sack at z 5 and back past the placement
	/// at z -5.
	/// </summary>
	private static readonly string[] Trip = { "down 160 160", "drag 160 224", "wait 1", "drag 160 96", "wait 2", "up 160 96" };

	/// <summary>
	/// The route continues with a second trip, three seconds forward and three back, far enough for
	/// the sack at z 10.
	/// </summary>
	private static readonly string[] Level = { "down 160 160", "drag 160 224", "wait 1", "drag 160 96", "wait 2", "drag 160 224", "wait 3", "drag 160 96", "wait 3", "up 160 96" };

	/// <summary>
	/// log keeps everything written since construction, so Play returns the whole log so far, not
	/// only the new lines.
	/// </summary>
	private readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		// Start replaces any previous scene because its load destroys all objects first; Host.quit
		// is reset there too.
		Program.Start();
	}

	private string Play(params string[] lines)
	{
		Array.ForEach(lines, Program.Run);
		return log.ToString();
	}

	/// <summary>
	/// A path that matches nothing makes GameObject.Find return null, and .transform then throws
	/// NullReferenceException.
	/// </summary>
	private static Transform Find(string path) => GameObject.Find(path).transform;

	[Fact]
	public void MainMenuLoadsAdsAndAnswersItsButtons()
	{
		string output = Play("press OnMoreGames", "press OnRateUs", "press OnExitNoButtonDown");
		Assert.Contains("AdNetwork: AdMob and Chartboost loaded\nHeyZap: interstitial shown", output);
		// Splitting on a word gives one more part than its occurrences, so each check asks for
		// exactly two lines.
		Assert.Equal(2, output.Split("Application.OpenURL").Length - 1);
		Assert.Equal(2, output.Split("HeyZap").Length - 1);
		Assert.False(Host.quit);
		Play("press OnExitYesButtonDown");
		Assert.True(Host.quit);
		Play("press OnPlay");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void FirstRunUnlocksLevelOneAlone()
	{
		// With only level 1 unlocked, asking for level 2 leaves the game on LevelSelection.
		Play("press OnPlay", "press OnLevels 2");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("unLockedLevel"));
		Assert.True(Find("/Levels/Level2/Lock").gameObject.activeSelf);
		Play("press OnBackBtnDown");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockedLevelStartsWithItsContent()
	{
		// The value is set before LevelSelection loads, so its controller reads 3 when it starts.
		PlayerPrefs.SetInt("unLockedLevel", 3);
		Play("press OnPlay");
		Assert.False(Find("/Levels/Level3/Lock").gameObject.activeSelf);
		Assert.True(Find("/Levels/Level4/Lock").gameObject.activeSelf);
		Play("press OnLevels 3");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.True(Find("/Levels/Level3").gameObject.activeSelf);
		Assert.False(Find("/Levels/Level1").gameObject.activeSelf);
		// Start3 is at x 100, so the player must have been moved there.
		Assert.Equal(Find("/StartLevels/Start3").position.x, Find("/First Person Controller").position.x);
		Assert.True(Find("/Joystick").gameObject.activeSelf);
		Assert.True(Find("/LifeBar").localScale.x > 0.99f);
	}

	[Fact]
	public void TimeBarTurnsYellowThenRedThenFails()
	{
		// Level 1 allows 60 s. Counted from the level start, the bar is still green at 29 s,
		// yellow by 31 s, red by 43 s, and the level fails by 61 s.
		Play("press OnPlay", "press OnLevels 1", "wait 29");
		Image bar = Find("/LifeBar").GetComponent<Image>();
		Assert.Equal("greenbar", bar.sprite.name);
		Play("wait 2");
		Assert.Equal("yellowbar", bar.sprite.name);
		Play("wait 12");
		Assert.Equal("redbar", bar.sprite.name);
		Assert.False(Find("/LevelFailed").gameObject.activeSelf);
		string output = Play("wait 18");
		Assert.True(Find("/LevelFailed").gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Taking the log only from its last line containing "yellow" checks that the Chartboost ad
		// comes after that point, not during the menus.
		Assert.Contains("AdNetwork: Chartboost interstitial shown", output.Substring(output.LastIndexOf("yellow")));
	}

	[Fact]
	public void JoystickRunAndJumpMoveTheDog()
	{
		Play("press OnPlay", "press OnLevels 1", "down 160 160", "drag 160 224", "wait 0.5");
		Transform dog = Find("/First Person Controller");
		Animation animation = Find("/First Person Controller/GermanShephered").GetComponent<Animation>();
		Assert.InRange(dog.position.z, 2.5f, 3.1f);
		Assert.True(animation.IsPlaying("Walk"));
		// A full-back stick for the same half second brings the dog back to about z 0.
		Play("drag 160 96", "wait 0.5");
		Assert.InRange(dog.position.z, -0.1f, 0.1f);
		Play("press OnRunButtonDown", "drag 160 224", "wait 0.5");
		Assert.InRange(dog.position.z, 4f, 4.6f);
		Assert.True(animation.IsPlaying("Run"));
		// (224,160) puts the stick 1 unit to the right with no vertical offset, so the dog turns
		// but does not walk.
		Play("drag 224 160", "wait 0.5");
		Assert.InRange(dog.eulerAngles.y, 55f, 65f);
		Play("up 224 160", "press JumbButton_OnClick");
		Assert.True(dog.position.y > 1f);
		Assert.True(animation.IsPlaying("Jump Low"));
	}

	[Fact]
	public void DogCarriesOneSackAtATime()
	{
		// Two and a half seconds forward take the dog past both sacks of level 1, at z 5 and z 10.
		string output = Play("press OnPlay", "press OnLevels 1", "down 160 160", "drag 160 224", "wait 2.5");
		Transform shepherd = Find("/First Person Controller/GermanShephered");
		Assert.Equal(1, shepherd.childCount);
		Assert.True(shepherd.GetChild(0).position.z > 10f);
		// The second sack stays where it was built, so only one is carried.
		Assert.Equal(10f, Find("/Levels/Level1/GrainSack").position.z);
		Assert.Contains("Start Name of ColliderGrainSack", output);
		Assert.Contains("\nName of ColliderGrainSack", output);
	}

	[Fact]
	public void DeliveriesScoreAndCompleteTheLevel()
	{
		Play("press OnPlay", "press OnLevels 1");
		Play(Trip);
		Assert.Equal("50", Find("/Score").GetComponent<Text>().text);
		// After a delivery the sack hangs under Placement, and the next walk must not move it.
		Vector3 delivered = Find("/Levels/Level1/Placement/GrainSack").position;
		Play("down 160 160", "drag 160 224", "wait 1");
		Assert.Equal(delivered.z, Find("/Levels/Level1/Placement/GrainSack").position.z);
		Assert.False(Find("/LevelComplete").gameObject.activeSelf);
		Play("wait 2", "drag 160 96", "wait 3", "up 160 96");
		Assert.True(Find("/LevelComplete").gameObject.activeSelf);
		Assert.Equal("100", Find("/LevelComplete/FinalScore").GetComponent<Text>().text);
		// Send and coroutine steps print caught exceptions through Debug.Log, so "Exception" in
		// the log means a handler failed after completion.
		Assert.DoesNotContain("Exception", Play("down 160 160", "drag 160 224", "wait 1", "drag 160 96", "wait 1.5", "up 160 96"));
	}

	[Fact]
	public void ArrowPointsAtEachTargetInTurn()
	{
		Play("press OnPlay", "press OnLevels 1");
		Transform arrow = Find("/First Person Controller/Arrow");
		Assert.Equal(0f, arrow.eulerAngles.y);
		Play("down 160 160", "drag 160 224", "wait 1");
		// After the first pickup the next target is the placement straight behind: LookAt yields
		// atan2(0, negative dz) = 180 degrees of yaw.
		Assert.Equal(180f, arrow.eulerAngles.y);
		Play("drag 160 96", "wait 2", "drag 160 224", "wait 3", "drag 160 96", "wait 3", "up 160 96");
		Assert.Equal(0, arrow.GetComponent<Arrow>().i);
	}

	[Fact]
	public void PauseResumeReloadAndNextLevel()
	{
		Play("press OnPlay", "press OnLevels 1", "press OnPauseButtonDown");
		// Pausing sets timeScale to 0, and later frames then have a deltaTime of 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("/GamePause").gameObject.activeSelf);
		Play("press OnResumeButtonDown");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("/GamePause").gameObject.activeSelf);
		Play("wait 10", "press OnNextButtonDown");
		Assert.False(Find("/Levels/Level1").gameObject.activeSelf);
		Assert.True(Find("/Levels/Level2").gameObject.activeSelf);
		Assert.Equal(Find("/StartLevels/Start2").position.x, Find("/First Person Controller").position.x);
		Assert.Equal(2, PlayerPrefs.GetInt("unLockedLevel"));
		Assert.True(Find("/LifeBar").localScale.x > 0.99f);
		// From level 2, three presses reach level 5; the fourth must leave level 5 active.
		Play("press OnNextButtonDown", "press OnNextButtonDown", "press OnNextButtonDown", "press OnNextButtonDown");
		Assert.True(Find("/Levels/Level5").gameObject.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("loadlevel"));
		foreach ((string button, string scene) in new[] { ("OnRestartButtonDown", "GamePlay"), ("OnReplayButtonDown", "GamePlay"), ("OnHomeButtonDown", "MainMenu"), ("OnMainMenuButtonDown", "MainMenu") })
		{
			Play("press OnPlay", "press OnLevels 1");
			// The object is taken before the press. After the reload it is marked destroyed, so
			// its implicit bool is false even though the reference is not null.
			GameObject score = GameObject.Find("/Score");
			Play("press " + button);
			Assert.False(score);
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void ExitModeAnswersReloadGamePlay()
	{
		Play("press OnPlay", "press OnLevels 1");
		foreach (string button in new[] { "OnYesButtonDown", "OnNoButtonDown" })
		{
			GameObject score = GameObject.Find("/Score");
			Play("press " + button);
			Assert.False(score);
			Assert.Equal("GamePlay", Application.loadedLevelName);
		}
	}

	[Fact]
	public void RunButtonClicksOnlyWhenReleasedOnIt()
	{
		Play("press OnPlay", "press OnLevels 1");
		DialogButtonRun button = Find("/RunButton").GetComponent<DialogButtonRun>();
		SpriteRenderer sprite = button.GetComponent<SpriteRenderer>();
		GameObject clicked = null;
		button.TouchDown_Click_Event += o => clicked = o;
		// (800,160) maps to world (1005,-2.5), the RunButton's centre.
		Play("down 800 160", "wait 1");
		Assert.Equal("run_pressed", sprite.sprite.name);
		Assert.Equal(0.5f, button.transform.localScale.x, 3);
		Assert.Null(clicked);
		Play("up 800 160", "wait 1");
		Assert.Same(button.gameObject, clicked);
		Assert.Equal("run", sprite.sprite.name);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		clicked = null;
		// (500,300) maps to about (1000.3,-0.3), outside the 1x1 box around x 1005, so releasing
		// there gives no click.
		Play("down 800 160", "drag 500 300", "up 500 300");
		Assert.Null(clicked);
	}

	[Fact]
	public void AdsAlternateBetweenNetworks()
	{
		// The field in LevelSelectionController is private static and can only be set by
		// reflection; the one in BagCollecting is public.
		typeof(LevelSelectionController).GetField("showAds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 2);
		BagCollecting.showAds = 2;
		Play("press OnPlay", "press OnBackBtnDown", "press OnPlay", "press OnLevels 1");
		Play(Level);
		Play("press OnNextButtonDown");
		string[] ads = Play(Level).Split('\n').Where(l => l.Contains("interstitial shown")).ToArray();
		Assert.Equal(new[] { "HeyZap: interstitial shown", "AdNetwork: Chartboost interstitial shown", "HeyZap: interstitial shown", "AdNetwork: AdMob interstitial shown", "AdNetwork: AdMob interstitial shown", "HeyZap: interstitial shown" }, ads);
	}

	[Fact]
	public void RunButtonTouchesOnIPhoneAndStaysFlatWhenDisabled()
	{
		Play("press OnPlay", "press OnLevels 1");
		DialogButtonRun button = Find("/RunButton").GetComponent<DialogButtonRun>();
		int clicks = 0;
		button.TouchDown_Click_Event += o => clicks++;
		// On IPhonePlayer the button reads Input.touches instead of the mouse; both platform and
		// touches are reset afterwards, because they are static.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Input.touches.Add(new Touch { position = new Vector2(800f, 160f), phase = TouchPhase.Began });
		Play("wait 1");
		float held = button.transform.localScale.x;
		Input.touches[0] = new Touch { position = new Vector2(800f, 160f), phase = TouchPhase.Ended };
		Play("wait 1");
		Input.touches.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Assert.Equal(0.5f, held, 3);
		Assert.Equal(1, clicks);
		// While disabled, a held press leaves the scale at 1, yet the release still counts as a
		// second click.
		button.SetDisable(true);
		Play("down 800 160", "wait 1");
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Play("up 800 160");
		Assert.Equal(2, clicks);
	}

	[Fact]
	public void WideScreenStretchesTheRunButton()
	{
		// The wider width applies only while GamePlay loads and is restored before the checks. The
		// button should scale by 1136/960, about 1.183, and its x should move to 1005 times that,
		// about 1189.25.
		Screen.width = 1136;
		Play("press OnPlay", "press OnLevels 1");
		Screen.width = 960;
		Transform button = Find("/RunButton");
		Assert.Equal(1136f / 960f, button.localScale.x, 3);
		Assert.Equal(1f, button.localScale.y);
		Assert.Equal(1005f * 1136f / 960f, button.position.x, 1);
	}
}
