/*
 * Drives the example through Host.Run with lines of host events, then checks the engine's static
 * state and the console text. Host.Run resets the engine each time, so a test may call Run several
 * times. Only the last run's objects, preferences and time remain for Find and Get to read. Tests
 * share this static state and the redirected console, relying on that reset.
 */
using System;
using System.IO;
using System.Linq;
using AddsHandlerReference;
using UnityEngine;
using Xunit;

// Each test starts the example as a user would, from Splash, and types its host events.
public class GameTests
{
	/// <summary>
	/// The shared start for flying: load Level1, skip the tutorial and set power to 1. Once Run
	/// joins the lines, these become three lines of one frame each.
	/// </summary>
	const string Flying = "load Level1\nsend Interface skip\nsend Interface Onpowerchanged 1";

	/// <summary>
	/// The output holds every console line of the run, including each load's scene: line and the ?
	/// lines of failed commands. The console stays redirected afterwards.
	/// </summary>
	static string Run(params string[] lines)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Host.Run(new StringReader(string.Join("\n", lines)));
		return output.ToString();
	}

	/// <summary>
	/// Single also sees hidden objects, unlike GameObject.Find, and throws if the name is absent or
	/// repeated.
	/// </summary>
	static GameObject Find(string name) { return Engine.objects.Single(o => o.name == name); }
	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	[Fact]
	public void LaunchSetsPreferencesAndLoadGameOpensMainMenu()
	{
		string output = Run("send Splash load_game");
		Assert.EndsWith("scene: Main Menu\n", output);
		Assert.Equal(9999, PlayerPrefs.GetInt("GlobalRetry", 0));
		// A product of 1 needs both keys set alike, to 1 or to -1. On the next line, a sum of 0
		// against defaults of 1 shows both keys were written. The -1 after that is
		// SleepTimeout.NeverSleep.
		Assert.Equal(1, PlayerPrefs.GetInt("CB1STWIN", 0) * PlayerPrefs.GetInt("UnityAddOnWin", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelCB", 1) + PlayerPrefs.GetInt("AdColony", 1));
		Assert.Equal(-1, Screen.sleepTimeout);
	}

	[Fact]
	public void MainMenuAsksForAdsOpensLevelSelectionAndDeveloperPage()
	{
		string output = Run("send Splash load_game", "send Menu OnApplicationFocus true", "send Menu OnApplicationFocus false", "send Menu OnApplicationFocus true", "send Menu MoreGames", "send Menu SelectLevel");
		// Across three focus changes and MoreGames only one interstitial line comes before the
		// page opens; SelectLevel adds another before the scene changes.
		Assert.Contains("scene: Main Menu\nad: interstitial\nopen url: https://play.google.com/store/apps/developer?id=Example+Developer\nad: interstitial\nscene: Level Selection\n", output);
	}

	[Fact]
	public void SoundButtonFlipsPreferenceSpriteAndListenerBothWays()
	{
		// The click hits the Main Menu's button. After load Level1, Get reads the level's own
		// button, because a load clears the old objects, so the off sprite shows that the
		// preference carries over.
		Run("send Splash load_game", "click \"Sound Button\"", "load Level1");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Assert.Equal("sound off", Get<SpriteRenderer>("Sound Button").sprite.name);
		Assert.True(AudioListener.volume == 0 && AudioListener.pause);
		// A second click turns everything back on.
		Run("send Splash load_game", "click \"Sound Button\"", "click \"Sound Button\"");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
		Assert.Equal("sound on", Get<SpriteRenderer>("Sound Button").sprite.name);
		Assert.True(AudioListener.volume == 1 && !AudioListener.pause);
	}

	[Fact]
	public void Level1PlaysTutorialThenPowerToOneStartsControls()
	{
		// Wait 1 runs 50 frames; before skip, the joypad is hidden and the timer stopped.
		Run("load Level1", "wait 1");
		Assert.True(Find("Skip").activeSelf);
		Assert.False(Find("joypad").activeSelf || Get<timer>("Timer").status);
		Run("load Level1", "send Interface skip", "wait 16.5");
		Assert.False(Find("Skip").activeSelf || Find("How To Fly").activeSelf || Find("Legends").activeSelf);
		Assert.False(Find("Power Slider").activeSelf);
		// After skip the slider is still hidden at 16.5 s and shows by 17.1 s, with Ring 1 hidden.
		Run("load Level1", "send Interface skip", "wait 17.1");
		Assert.True(Find("Power Slider").activeSelf && !Find("Ring 1").activeSelf);
		Run("load Level1", "send Interface skip", "wait 17.1", "send Interface Onpowerchanged 1");
		Assert.False(Find("Power Slider").activeSelf);
		Assert.True(Find("joypad").activeSelf && Find("Pause Pad").activeSelf && Find("Pause Button").activeSelf && Get<timer>("Timer").status);
		Assert.Equal(1f, Get<Animation>("Back Blades")["backBlades"].speed);
	}

	[Fact]
	public void OtherLevelShowsSliderAtOnceAndPowerBelowOneKeepsControlsOff()
	{
		// In Level2 the slider shows at once after skip. Power 0.5 keeps controls off and sets
		// blade speed and engine pitch to 0.5.
		Run("load Level2", "send Interface skip", "send Interface Onpowerchanged 0.5");
		Assert.True(Find("Power Slider").activeSelf);
		Assert.False(Find("Ring 2").activeSelf || Find("joypad").activeSelf || Get<timer>("Timer").status);
		Assert.Equal(0.5f, Get<Animation>("Top Blades")["topBlades"].speed);
		Assert.Equal(0.5f, Get<AudioSource>("Model_Helicopters_Transport_new").pitch);
	}

	[Fact]
	public void JoystickAndHeightFlyTheHelicopterAndBrakesStopIt()
	{
		// Moving the stick from (980, 0) to (982, 2) gives an offset of (2, 2), which over radius
		// 2 makes Horizontal and Vertical 1. Each touch line replaces the touch list, so finger 0
		// never sends Ended. Touchcontrols keeps its offset, and the stick stays pushed for the
		// whole second.
		Run(Flying, "touch 0 joypad Began", "touch 0 joypad Moved 2 2", "touch 1 up Began", "wait 1");
		Vector3 moved = Find("ParentHingeJoint").transform.position;
		Assert.True(moved.y > 14.6f && moved.z > 0f && moved.x > 0f);
		Assert.True(Find("ParentHingeJoint").transform.forward.x > 0f);
		Get<Helicopter_Physics>("ParentHingeJoint").functionBrakes(false);
		Engine.Frame();
		// Positions compare as text, which rounds to two decimals.
		Assert.Equal(moved.ToString(), Find("ParentHingeJoint").transform.position.ToString());
	}

	[Fact]
	public void AltitudeButtonsSetHeightAndDimTheHeldButton()
	{
		// Holding down gives height -1 and alpha 0.3. A later up wins with height 1. Releasing up
		// gives 0 and full alpha.
		Run(Flying, "touch 0 down Began");
		Assert.Equal(-1f, Get<Helicopter_Physics>("ParentHingeJoint").height);
		Assert.Equal(0.3f, Get<SpriteRenderer>("down").color.a);
		Run(Flying, "touch 0 down Began", "touch 1 up Began");
		Assert.Equal(1f, Get<Helicopter_Physics>("ParentHingeJoint").height);
		Run(Flying, "touch 0 up Began", "touch 0 up Ended");
		Assert.Equal(0f, Get<Helicopter_Physics>("ParentHingeJoint").height);
		Assert.Equal(1f, Get<SpriteRenderer>("up").color.a);
	}

	[Fact]
	public void DragOntoBoundriesReleasesAndAltitudeResetRestores()
	{
		// Finger 0 slides from up onto boundries. Height drops to 0 and both buttons return to
		// alpha 1, though finger 1 never ended.
		Run(Flying, "touch 0 up Began", "touch 1 down Began", "touch 0 boundries Moved");
		Assert.Equal(0f, Get<Helicopter_Physics>("ParentHingeJoint").height);
		Assert.Equal(2f, Get<SpriteRenderer>("up").color.a + Get<SpriteRenderer>("down").color.a);
		// altitudeReset on the HUD camera's Controls undims down but leaves height at -1.
		Run(Flying, "touch 0 down Began", "send \"HUD Camera\" altitudeReset");
		Assert.Equal(1f, Get<SpriteRenderer>("down").color.a);
		Assert.Equal(-1f, Get<Helicopter_Physics>("ParentHingeJoint").height);
	}

	[Fact]
	public void PauseStopsTimeOnceAndResumeRestartsTheTimer()
	{
		string output = Run(Flying, "send Interface enableGameDialog", "send Interface OnApplicationFocus false", "send Interface OnApplicationFocus true", "send Interface disableGameDialog", "send Interface enableGameDialog");
		// Split gives one more piece than there are matches, so this counts two interstitials over
		// pause, focus loss and gain, resume and pause again.
		Assert.Equal(2, output.Split("ad: interstitial").Length - 1);
		Assert.Single(Engine.objects, o => o.name == "Game Camera");
		Assert.True(Find("Pause Dialog").activeSelf && Time.timeScale == 0f);
		Assert.False(Find("joypad").activeSelf || Find("Pause Button").activeSelf || Get<AudioSource>("Model_Helicopters_Transport_new").isPlaying);
		// After resume, 2 s of frames take the timer from 300 to 298.
		Run(Flying, "send Interface enableGameDialog", "send Interface disableGameDialog", "wait 2");
		Assert.True(Time.timeScale == 1f && Find("joypad").activeSelf && Get<AudioSource>("Model_Helicopters_Transport_new").isPlaying);
		Assert.False(Find("Pause Dialog").activeSelf || Find("Game Camera").activeSelf);
		Assert.Equal(298, Get<timer>("Timer").seconds);
		// A scene load does not reset Time.timeScale in this engine, so the 1 comes from the
		// game's scripts. It is checked before the next Run's Reset would restore it anyway.
		Assert.EndsWith("scene: Main Menu\n", Run(Flying, "send Interface enableGameDialog", "send Interface loadMainMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.EndsWith("scene: Level1\n", Run(Flying, "send Interface enableGameDialog", "send Interface restartLevel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CountdownReachingZeroEndsTheGame()
	{
		Run(Flying, "send Timer IncreaseTime", "send Timer IncreaseTime2 10", "wait 1");
		Assert.Equal("429", Get<TextMesh>("Timer").text);
		Run(Flying, "send Timer UpdateTime", "wait 1");
		Assert.Equal("299", Get<TextMesh>("Timer").text);
		// IncreaseTime2 -295 cuts the time so that wait 5 runs the countdown out and ends the
		// game.
		string output = Run(Flying, "send Timer IncreaseTime2 -295", "wait 5");
		Assert.EndsWith("scene: Game Over\n", output);
		Assert.Equal(0, PlayerPrefs.GetInt("Time", 1));
		Assert.Equal("TimeUp", PlayerPrefs.values["GameOver"]);
	}

	[Fact]
	public void CrashWithRetryLeftOffersRetryAndYesRespawns()
	{
		// Two crashes in a row still make only one Retry Camera, and time stops.
		Run(Flying, "touch 0 joypad Began", "touch 0 joypad Moved 0 2", "wait 1", "hit Mountain", "hit Water");
		Assert.Single(Engine.objects, o => o.name == "Retry Camera");
		Assert.True(Time.timeScale == 0f && !Find("Pause Button").activeSelf);
		// Yes shows a video ad and respawns at the layout's start point with forward 0. It spends
		// the level's retry and one global retry, and time runs again.
		string output = Run(Flying, "touch 0 joypad Began", "touch 0 joypad Moved 0 2", "wait 1", "hit Water", "click Yes");
		Assert.EndsWith("ad: video\n", output);
		Assert.Equal("(0, 14.6, 0)", Find("ParentHingeJoint").transform.position.ToString());
		Assert.Equal(0f, Get<Helicopter_Physics>("ParentHingeJoint").forward);
		Assert.Equal(0, PlayerPrefs.GetInt("LocalRetry", 1));
		Assert.Equal(9998, PlayerPrefs.GetInt("GlobalRetry", 1));
		Assert.True(Time.timeScale == 1f && Find("Pause Button").activeSelf && !Find("Retry").activeSelf);
	}

	[Fact]
	public void CrashWithNoRetryLeftDestroysTheHelicopter()
	{
		// With the retry spent, a second crash explodes within 1.4 s but the scene stays; five
		// more frames (0.1 s) reach Game Over.
		Run(Flying, "hit Mountain", "click Yes", "hit Mountain", "wait 1.4");
		Assert.NotNull(Find("Explosion"));
		Assert.Equal(500f, Get<Rigidbody>("Junction").explosionForce);
		Assert.False(Get<AudioSource>("Model_Helicopters_Transport_new").isPlaying);
		Assert.Equal("explosion", Get<AudioSource>("Model_Helicopters_Transport_new").oneShot.name);
		Assert.Equal("Level1", Application.loadedLevelName);
		for (int i = 0; i < 5; i++) Engine.Frame();
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("Crash", PlayerPrefs.values["GameOver"]);
		Assert.Equal(299, PlayerPrefs.GetInt("Time", 0));
	}

	[Fact]
	public void RetryNoDestroysTheHelicopter()
	{
		Assert.EndsWith("scene: Game Over\n", Run(Flying, "hit Water", "click No", "wait 1.6"));
		Assert.Equal("Crash", PlayerPrefs.values["GameOver"]);
		Assert.Equal(1, PlayerPrefs.GetInt("LocalRetry", 0));
	}

	[Fact]
	public void HitOnAnotherTagChangesNothing()
	{
		// joypad is an untagged solid collider, so hitting it changes nothing. The one Retry
		// Camera comes from Mountain, and no scene load follows.
		Assert.EndsWith("scene: Level1\n", Run(Flying, "hit joypad", "hit Mountain", "hit joypad"));
		Assert.Single(Engine.objects, o => o.name == "Retry Camera");
		Assert.False(PlayerPrefs.values.ContainsKey("GameOver"));
	}

	[Fact]
	public void EndzoneCompletesTheLevel()
	{
		// While Finish Zone is hidden, hit cannot name it and prints ?. After two rescues it
		// shows, and a hit on it completes the level.
		Assert.Contains("? hit \"Finish Zone\"", Run(Flying, "hit \"Finish Zone\""));
		Assert.EndsWith("scene: Game Over\n", Run(Flying, "send \"Rescue Count\" ResuedPeople 2", "hit \"Finish Zone\""));
		Assert.Equal("LevelComplete", PlayerPrefs.values["GameOver"]);
	}

	[Fact]
	public void RescueProgressShowsCountNextPersonAndFinishZone()
	{
		Run(Flying);
		Assert.Equal("0/2", Get<TextMesh>("Rescue Count").text);
		// The Rescuer starts facing Person 1, due +x.
		Assert.Equal("(1, 0, 0)", Find("Rescuer").transform.forward.ToString());
		Run(Flying, "send Rescuer Activator 1", "send \"Rescue Count\" ResuedPeople 1");
		Assert.True(Find("Person 2").activeSelf && !Find("Finish Zone").activeSelf);
		// Person 2 is shown above and ahead, so the Rescuer tilts up.
		Assert.True(Find("Rescuer").transform.forward.y > 0f);
		Assert.Equal("1/2", Get<TextMesh>("Rescue Count").text);
		Run(Flying, "send \"Rescue Count\" ResuedPeople 2", "wait 1");
		Assert.True(Find("Finish Zone").activeSelf);
		// With both rescued, the Rescuer faces the Target Zone straight below.
		Assert.Equal("(0, -1, 0)", Find("Rescuer").transform.forward.ToString());
		Assert.Equal("dialogsAnimation", Get<Animation>("Rescue Count").playing);
		Assert.Equal(1, Get<RescueCount>("Rescue Count").count);
	}

	[Fact]
	public void ActivatorWithTotalShowsNobody()
	{
		// An index equal to the total shows nobody and leaves i at 0.
		Run(Flying, "send Rescuer Activator 2");
		Assert.Equal(0, Get<Rescuer_Look>("Rescuer").i);
		Assert.False(Find("Person 2").activeSelf);
	}

	[Fact]
	public void WinAdsRunOncePerLaunchAndSplashReArmsThem()
	{
		Run("send Splash load_game");
		AddsHandler.GameWinShowChartBoost();
		AddsHandler.GameWinNextAdds();
		Assert.Equal(0, PlayerPrefs.GetInt("CB1STWIN", 1) + PlayerPrefs.GetInt("UnityAddOnWin", 1));
		Application.LoadLevel("Splash");
		// This one frame loads Splash, whose scripts get Awake in it but not yet Start. By its end
		// both flags are back.
		Engine.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("CB1STWIN", 0) + PlayerPrefs.GetInt("UnityAddOnWin", 0));
	}
}
