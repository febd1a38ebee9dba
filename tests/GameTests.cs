/*
 * Integration tests that load the whole game, drive it with text commands through Host.Run and
 * check scene objects, saved settings and printed lines. GameTest's constructor resets the shared
 * static values and PlayerPrefs, sends console output to a private buffer and only then loads the
 * game, so each test begins at the main menu. Play routes through the menu buttons as a player
 * would. Said reads that buffer and clears it, so a test calls it once to drop earlier lines and
 * again to check only what its commands printed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test loads the game as the start does, from cleared PlayerPrefs, and drives it with the start's commands.</summary>
public abstract class GameTest {
	/// <summary>
	/// Receives everything printed once the constructor calls Console.SetOut, including the output
	/// of Host.Load, so a test that never calls Said first also sees the startup lines.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// The resets come before Console.SetOut and Host.Load because the load reads PlayerPrefs and
	/// the static values. Skipping one would let a value left by the previous test leak into the
	/// next.
	/// </summary>
	protected GameTest () {
		PlayerPrefs.DeleteAll ();
		Constants.CURRENT_LEVEL = 1;
		AdsManager.count = 2;
		Time.timeScale = 1;
		Advertisement.ready = true;
		Application.hasQuit = false;
		Console.SetOut (output);
		Host.Load ();
	}

	protected static void Run (params string[] commands) {
		foreach (string command in commands) Host.Run (command);
	}

	/// <summary>The lines printed since the last call.</summary>
	protected string[] Said () {
		// RemoveEmptyEntries drops blank lines, so the array holds only printed text.
		string[] lines = output.ToString ().Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		// Clearing the builder means the next call returns only lines printed after this one.
		output.GetStringBuilder ().Clear ();
		return lines;
	}

	protected static GameObject Find (string name) => GameObject.Find (name);
	protected static string Text (string name) => Find (name).GetComponent<UILabel> ().text;
	/// <summary>
	/// Looked up by tag on every use, so it follows the plane a restart or reload puts in the
	/// scene.
	/// </summary>
	protected static PlaneController Plane => GameObject.FindGameObjectWithTag ("Player").GetComponent<PlaneController> ();

	/// <summary>From the main menu, taps the level, opened first if need be.</summary>
	protected static void Play (int level) {
		// Math.Max unlocks the level without lowering a higher saved value.
		// ReplayingAnEarlierLevelOpensNothing relies on a saved 3 surviving Play (2).
		PlayerPrefManager.SetMaxLevelNumber (Math.Max (level, PlayerPrefManager.GetMaxLevelNumber ()));
		Run ("send btn_play OnClick");
		// Levels 11 and up are on the second page, so btn_level11 only exists after the right
		// arrow is pressed.
		if (level > 10) Run ("send btn_right OnClick");
		Run ("send btn_level" + level + " OnClick");
	}
}

public class MenuTests : GameTest {
	[Fact]
	public void PlayOpensLevelSelection () {
		Run ("send btn_play OnClick");
		Assert.NotNull (Find ("LevelSelection"));
		Assert.Null (Find ("MainMenu"));
	}

	[Fact]
	public void SoundButtonFlipsTheSavedSetting () {
		UISprite icon = Find ("btnSound").GetComponent<UISprite> ();
		Assert.Equal ("Sound_on", icon.spriteName);
		Run ("send btnSound OnClick");
		Assert.False (PlayerPrefManager.GetSoundState ());
		Assert.Equal ("Sound_off", icon.spriteName);
		// Reloading re-reads PlayerPrefs, so the icon and the mute flag must come from the saved
		// setting rather than from the earlier tap.
		Host.Load ();
		Assert.Equal ("Sound_off", Find ("btnSound").GetComponent<UISprite> ().spriteName);
		Assert.True (Find ("SoundManager").GetComponent<AudioSource> ().mute);
		Run ("send btnSound OnClick");
		Assert.False (Find ("SoundManager").GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void LinksOpenTheAddresses () {
		// Drops the lines printed while loading, so only the three link taps are compared.
		Said ();
		Run ("send btn_fb OnClick", "send btn_more_games OnClick", "send btn_rate OnClick");
		string[] urls = { Constants.FACEBOOK_DESCRIPTION, Constants.OTHER_GAMES_MARKET_URL, Constants.GAME_MARKET_URL };
		Assert.Equal (urls.Select (url => "Application.OpenURL " + url), Said ());
	}

	[Fact]
	public void OnlyLevelsUpToTheSavedOneAreOpen () {
		PlayerPrefManager.SetMaxLevelNumber (3);
		Run ("send btn_play OnClick");
		LevelSelfController open = Find ("btn_level3").GetComponent<LevelSelfController> ();
		LevelSelfController locked = Find ("btn_level4").GetComponent<LevelSelfController> ();
		Assert.False (open.lockSprite.activeSelf);
		Assert.True (locked.lockSprite.activeSelf);
		Assert.False (locked.GetComponent<UIImageButton> ().enabled);
		Assert.Equal ("4", locked.gameObject.GetComponentInChildren<UILabel> ().text);
		// Tapping locked level 4 must leave the level selection on screen. Level 3 is then
		// expected to start.
		Run ("send btn_level4 OnClick");
		Assert.NotNull (Find ("LevelSelection"));
		Run ("send btn_level3 OnClick");
		Assert.Equal ("Level 3", Text ("LevelNo"));
	}

	[Fact]
	public void ArrowsPageThroughTheLevels () {
		Run ("send btn_play OnClick");
		// GameObject.Find returns only active objects, so a null here means the arrow is hidden on
		// the first page.
		Assert.Null (Find ("btn_left"));
		Run ("send btn_right OnClick");
		Assert.NotNull (Find ("btn_level11"));
		Assert.Null (Find ("btn_level1"));
		Assert.Null (Find ("btn_right"));
		Run ("send btn_left OnClick");
		Assert.NotNull (Find ("btn_level1"));
		Assert.Null (Find ("btn_left"));
		Assert.NotNull (Find ("btn_right"));
		LevelDrawController pages = Find ("LevelSelection").GetComponent<LevelDrawController> ();
		// Adds a third page so the middle page can be tested: going right from page 1 must show
		// the left arrow. Going right then left again must still show the right arrow.
		pages.drawArray = new[] { pages.drawArray[0], pages.drawArray[1], new GameObject ("Page3") };
		Run ("send btn_right OnClick");
		Assert.NotNull (Find ("btn_left"));
		Run ("send btn_right OnClick", "send btn_left OnClick");
		Assert.NotNull (Find ("btn_right"));
	}

	[Fact]
	public void EscapeActsByTheMenu () {
		// Escape on the level selection goes back to the main menu and does not quit.
		Run ("send btn_play OnClick", "key Escape");
		Assert.NotNull (Find ("MainMenu"));
		Assert.False (Application.hasQuit);
		Play (1);
		Run ("key Escape");
		Assert.Equal (0, Time.timeScale);
		// After the level is completed, Escape must neither pause (timeScale stays 1) nor leave
		// the LevelComplete screen. Escape on the main menu quits.
		Run ("send btn_resume OnClick", "trigger Player Exit", "key Escape");
		Assert.Equal (1, Time.timeScale);
		Assert.NotNull (Find ("LevelComplete"));
		Run ("send btn_home OnClick", "key Escape");
		Assert.True (Application.hasQuit);
	}
}

public class PlayTests : GameTest {
	static float[] Position (string name) {
		Transform transform = Find (name).transform;
		// rotation.z is the quaternion component, not an angle in degrees.
		return new[] { transform.position.x, transform.position.y, transform.rotation.z };
	}

	static int YellowStars () => Find ("LevelComplete").GetComponent<LevelCompleteController> ().starsSprite.Count (s => s.spriteName == "Yellow_Star");

	[Fact]
	public void StartingALevelShowsIt () {
		Play (1);
		Assert.Equal ("Level1(Clone)", GameObject.FindGameObjectWithTag ("LevelManager").name);
		Assert.Equal ("Level 1", Text ("LevelNo"));
		Assert.Equal ("3", Text ("StarCount"));
		Plane.setAngle (15);
		// Restarting from the pause menu after a second of flight is expected to put the plane
		// back at heading 0 and x -19.9.
		Run ("wait 1", "send btn_pause OnClick", "send btn_restart OnClick");
		Assert.Equal (0, Plane.angle);
		Assert.Equal (-19.9f, Plane.transform.position.x, 3);
	}

	[Fact]
	public void TutorialShowsForFiveSecondsOnLevelOneOnly () {
		Play (1);
		// The tutorial is still present at 4.9 seconds and gone at 5.0.
		Run ("wait 4.9");
		Assert.NotNull (Find ("TutorialText"));
		Run ("wait 0.1");
		Assert.Null (Find ("TutorialText"));
		Host.Load ();
		Play (2);
		Assert.Null (Find ("TutorialText"));
	}

	[Fact]
	public void HoldingAnArrowTurnsThePlaneEveryStep () {
		Play (1);
		// Holding right for 0.04 seconds is expected to reach 45 degrees. Pressing left then takes
		// one 15-degree step straight away, giving 30.
		Run ("send btn_right OnPress true", "wait 0.04");
		Assert.Equal (45, Plane.angle);
		Assert.Equal (Quaternion.Euler (0, 0, 45).ToString (), Plane.transform.rotation.ToString ());
		Run ("send btn_right OnPress false", "send btn_left OnPress true");
		Assert.Equal (30, Plane.angle);
	}

	[Theory]
	[InlineData ("collide Player Wall")]
	[InlineData ("background")]
	[InlineData ("trigger Player Exit", "send btn_restart OnClick")]
	public void HoldIsDropped (params string[] commands) {
		Play (1);
		Run ("send btn_right OnPress true");
		Run (commands);
		// Each case must clear the held state: a crash, sending the game to the background, or
		// completing the level and restarting.
		Assert.False (Find ("btn_right").GetComponent<InputManager> ().isUp);
	}

	[Fact]
	public void ThePlaneFliesAlongItsHeading () {
		Play (1);
		// At 90 degrees the plane must climb straight up. x stays at -19.9 and y reaches 24 after
		// one second.
		Plane.setAngle (90);
		Run ("wait 1");
		Assert.Equal (-19.9f, Plane.transform.position.x, 3);
		Assert.Equal (24f, Plane.transform.position.y, 3);
		// The level clock shows 1.02 rather than 1 after a one-second wait.
		Assert.Equal (1.02f, Constants.LEVEL_TOTAL_TIME, 3);
	}

	[Fact]
	public void HeadingStaysWithinATurn () {
		Play (1);
		// Holding left for 0.48 seconds turns the plane well past a full circle. The expected -15
		// shows the heading is wrapped, not added up without limit.
		Run ("send btn_left OnPress true", "wait 0.48", "send btn_left OnPress false");
		Assert.Equal (-15, Plane.angle);
		float y = Plane.transform.position.y;
		Run ("wait 1");
		// A heading of -15 must point the flight downward, so y drops by more than 1 in one
		// second.
		Assert.True (Plane.transform.position.y < y - 1);
	}

	[Fact]
	public void CollectingAStarCountsItDown () {
		Play (1);
		Said ();
		Run ("trigger Player Star1");
		Assert.False (Find ("Star1").GetComponent<SpriteRenderer> ().enabled);
		Assert.NotNull (Find ("Firework"));
		Assert.Contains ("Sound: SoundManager plays starCollectionSound", Said ());
		// The star counter starts at 3 on level 1, so one collected star leaves 2.
		Assert.Equal ("2", Text ("StarCount"));
		Run ("wait 1");
		Assert.Null (Find ("Firework"));
	}

	[Fact]
	public void CrashingFailsTheLevel () {
		Play (1);
		Said ();
		Run ("collide Player Wall");
		Assert.Contains ("Sound: SoundManager plays colisionSound", Said ());
		// A crash is expected to hide Star2's sprite.
		Assert.False (Find ("Star2").GetComponent<SpriteRenderer> ().enabled);
		Run ("wait 1");
		// The fail screen appears only after a delay, and the level object is removed by then.
		Assert.NotNull (Find ("LevelFail"));
		Assert.Contains ("Sound: SoundManager plays levelFailSound", Said ());
		Assert.Null (GameObject.FindGameObjectWithTag ("LevelManager"));
	}

	[Fact]
	public void ReachingTheExitCompletesTheLevel () {
		Play (1);
		Said ();
		Run ("trigger Player Exit");
		Assert.NotNull (Find ("LevelComplete"));
		Assert.Contains ("Sound: SoundManager plays levelCompleteSound", Said ());
		// From cleared prefs, completing level 1 must unlock level 2.
		Assert.Equal (2, PlayerPrefManager.GetMaxLevelNumber ());
		Assert.Equal (3, YellowStars ());
	}

	[Fact]
	public void ReplayingAnEarlierLevelOpensNothing () {
		PlayerPrefManager.SetMaxLevelNumber (3);
		Play (2);
		Run ("trigger Player Exit");
		Assert.Equal (3, PlayerPrefManager.GetMaxLevelNumber ());
	}

	[Theory]
	[InlineData (1, 29, 3)]
	[InlineData (1, 31, 2)]
	[InlineData (10, 29, 3)]
	[InlineData (11, 119, 3)]
	[InlineData (11, 121, 2)]
	public void StarsGoByTheLevelsTime (int level, float seconds, int yellow) {
		// The cases bracket the star thresholds. On levels 1 and 10, 29 seconds keeps 3 stars and
		// 31 seconds drops to 2. On level 11 the cut lies between 119 and 121 seconds.
		Play (level);
		Run ("wait " + seconds, "trigger Player Exit");
		Assert.Equal (yellow, YellowStars ());
	}

	[Fact]
	public void StarsAreWorkedOutForEachCompletedLevel () {
		Play (1);
		Run ("wait 31", "trigger Player Exit");
		Assert.Equal (2, YellowStars ());
		// An instant finish on the next level earns 3 stars again, so the 31 seconds from level 1
		// must not carry over.
		Run ("send btn_next OnClick", "trigger Player Exit");
		Assert.Equal (3, YellowStars ());
	}

	[Fact]
	public void AfterALevelTheButtonsMoveOn () {
		Play (1);
		Run ("trigger Player Exit", "send btn_next OnClick");
		Assert.Equal ("Level 2", Text ("LevelNo"));
		Run ("trigger Player Exit", "send btn_restart OnClick");
		Assert.Equal ("Level 2", Text ("LevelNo"));
		Run ("trigger Player Exit", "send btn_home OnClick");
		Assert.NotNull (Find ("MainMenu"));
		Assert.Null (GameObject.FindGameObjectWithTag ("LevelManager"));
		// Said has not been called in this test, so the count covers everything since loading.
		// Three "Show Ad" lines are expected from the three buttons pressed after completing a
		// level.
		Assert.Equal (3, Said ().Count (line => line == "Show Ad"));
		Play (1);
		Run ("trigger Player Exit", "send btn_levels OnClick");
		Assert.NotNull (Find ("LevelSelection"));
	}

	[Fact]
	public void NextAfterTheLastLevelGoesToLevelSelection () {
		Play (Constants.TOTAL_LEVELS);
		Run ("trigger Player Exit", "send btn_next OnClick");
		Assert.NotNull (Find ("LevelSelection"));
		// Next on the last level must not move CURRENT_LEVEL past TOTAL_LEVELS.
		Assert.Equal (Constants.TOTAL_LEVELS, Constants.CURRENT_LEVEL);
	}

	[Fact]
	public void PauseStopsTimeUntilResumed () {
		Play (1);
		Run ("send btn_pause OnClick");
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Find ("PauseMenu"));
		Run ("send btn_resume OnClick");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("PauseMenu"));
		// Sending the game to the background must also open the pause menu.
		Run ("background");
		Assert.NotNull (Find ("PauseMenu"));
	}

	[Fact]
	public void NothingMovesWhilePaused () {
		Play (1);
		Run ("send btn_pause OnClick");
		float[][] before = { Position ("Player"), Position ("Rotor"), Position ("Pendulum") };
		// Six seconds is longer than the five-second tutorial. The tutorial still showing proves
		// its timer is frozen too.
		Run ("wait 6");
		Assert.Equal (before, new[] { Position ("Player"), Position ("Rotor"), Position ("Pendulum") });
		// Only 0.02 seconds are counted here, against 1.02 after an unpaused second in
		// ThePlaneFliesAlongItsHeading.
		Assert.Equal (0.02f, Constants.LEVEL_TOTAL_TIME, 3);
		Assert.NotNull (Find ("TutorialText"));
	}
}

public class LevelPartTests : GameTest {
	[Fact]
	public void WallMovesBetweenItsBoundsUntilItTouchesTheFloor () {
		Play (1);
		Transform wall = Find ("Wall").transform;
		// The starting values lie outside the wall's range, so the first reading replaces both.
		float low = 99, high = 0;
		// 100 steps of 0.02 seconds give two seconds of travel, enough to reach both bounds.
		for (int frame = 0; frame < 100; frame++) {
			Run ("wait 0.02");
			low = Math.Min (low, wall.position.y);
			high = Math.Max (high, wall.position.y);
		}
		Assert.InRange (low, 15.7f, 16f);
		Assert.InRange (high, 22f, 22.3f);
		Run ("collide Wall Floor");
		float y = wall.position.y;
		Run ("wait 1");
		// Once the wall touches the floor it must not move again.
		Assert.Equal (y, wall.position.y);
	}

	[Fact]
	public void PendulumSwingsWhileActivated () {
		Play (1);
		Transform pendulum = Find ("Pendulum").transform;
		// The quaternion z component is expected to move from -0.26 to 0.26 over 2.08 seconds.
		// After activateR is cleared, it must be back at -0.26 within 0.04 seconds.
		Assert.Equal (-0.26f, pendulum.rotation.z, 2);
		Run ("wait 2.08");
		Assert.Equal (0.26f, pendulum.rotation.z, 2);
		pendulum.GetComponent<PendulumNew> ().activateR = false;
		Run ("wait 0.04");
		Assert.Equal (-0.26f, pendulum.rotation.z, 2);
	}

	[Fact]
	public void RotorSpinsFromItsStartAngleEachTimeItIsEnabled () {
		Play (1);
		Run ("wait 1");
		Rotate rotor = Find ("Rotor").GetComponent<Rotate> ();
		Assert.Equal (Quaternion.Euler (0, 0, 90).ToString (), rotor.transform.rotation.ToString ());
		rotor.enabled = false;
		rotor.enabled = true;
		Run ("wait 0.02");
		// Re-enabling the rotor restarts it at identity rotation, not from the 90 degrees it had
		// reached.
		Assert.Equal (Quaternion.identity.ToString (), rotor.transform.rotation.ToString ());
	}

	[Fact]
	public void FireballChainStartsOnceAndDropsOneBallEachDelay () {
		Play (1);
		Rigidbody[] balls = Find ("FireZone").GetComponent<FireBallManager> ().fireBallContainer;
		// The second trigger must not restart the chain: only the first ball falls.
		Run ("trigger Player FireZone", "trigger Player FireZone");
		Assert.Equal (new[] { true, false, false }, balls.Select (b => b.useGravity));
		// Each further ball is released about half a second after the one before it.
		Run ("wait 0.48");
		Assert.Equal (new[] { true, true, false }, balls.Select (b => b.useGravity));
		Run ("wait 0.5");
		Assert.All (balls, b => Assert.True (b.useGravity));
	}

	[Fact]
	public void FireballRainThrowsPooledBallsNearThePlane () {
		Play (1);
		Run ("wait 2.1");
		Transform ball = Find ("fireBall").transform;
		Assert.Equal (22, ball.position.y);
		Assert.InRange (ball.position.x, -10f, Plane.transform.position.x + 10);
		Run ("wait 8");
		// After ten seconds three balls are active.
		Assert.Equal (3, Engine.ActiveObjects ().Count (g => g.name == "fireBall"));
		// Asking the pool with true finds nothing, but asking with false still yields a ball.
		Assert.Null (ObjectPool.instance.GetObjectForType ("fireBall", true));
		Assert.NotNull (ObjectPool.instance.GetObjectForType ("fireBall", false));
	}
}

public class AdAndSoundTests : GameTest {
	string[] Ads () => Said ().Where (line => line.StartsWith ("AdMob") || line.StartsWith ("Unity Ads")).ToArray ();

	[Fact]
	public void BannerShowsAtStart () {
		// Said has not been called yet, so the banner line printed while loading is still in the
		// buffer.
		Assert.Contains ("AdMob: banner Banner at TOP_CENTER", Said ());
	}

	[Fact]
	public void PlacementAdsTakeTurns () {
		// Shows any interstitial already loaded, so the five calls start with none ready.
		if (admob.Admob.Instance ().isInterstitialReady ()) admob.Admob.Instance ().showInterstitial ();
		Said ();
		for (int i = 0; i < 5; i++) Run ("send AdsManager ShowPlacementAd");
		// Five calls produce only three ad lines: a load, a Unity video and then showing the
		// loaded interstitial.
		Assert.Equal (new[] { "AdMob: interstitial loaded", "Unity Ads: video video", "AdMob: interstitial shown" }, Ads ());
		Advertisement.ready = false;
		Run ("send AdsManager ShowPlacementAd", "send AdsManager ShowPlacementAd");
		// With Unity Ads not ready, two calls give only an interstitial load.
		Assert.Equal (new[] { "AdMob: interstitial loaded" }, Ads ());
	}

	[Fact]
	public void RewardedVideoReloadsTheGameWhenFinished () {
		Said ();
		Run ("send AdsManager ShowRewardedAdd");
		string[] lines = Said ();
		Assert.Contains ("Unity Ads: video rewardedVideo", lines);
		Assert.Contains ("Application.LoadLevel GamePlay", lines);
		Assert.Contains ("Video completed. User rewarded 250 credits.", lines);
		Advertisement.ready = false;
		Assert.False (AdsManager.instance.isAdReady ());
		if (admob.Admob.Instance ().isInterstitialReady ()) admob.Admob.Instance ().showInterstitial ();
		Said ();
		// With Unity Ads not ready, a rewarded request prints no ad line.
		Run ("send AdsManager ShowRewardedAdd");
		Assert.Empty (Ads ());
		// A second request while an interstitial is loaded must not load another.
		Run ("send AdsManager RequestInterstitial", "send AdsManager RequestInterstitial");
		Assert.Equal (new[] { "AdMob: interstitial loaded" }, Ads ());
	}

	[Fact]
	public void SoundsPlayTheirClips () {
		Said ();
		// Sound ids 0 to 4 map to the clips in the order listed below. StopSound with nothing
		// playing prints "stops nothing".
		for (int id = 0; id < 5; id++) SoundManager.instance.PlaySound (id);
		SoundManager.instance.StopSound ();
		Run ("send SoundScript PlayGameOverSound", "send SoundScript PlayExplosionSound");
		Assert.Equal (new[] { "starCollectionSound", "colisionSound", "levelCompleteSound", "levelFailSound", "goSound" }
			.Select (clip => "Sound: SoundManager plays " + clip)
			.Concat (new[] { "Sound: SoundManager stops nothing", "Sound: SoundScript plays GameOver looping", "Sound: SoundScript plays Explosion" }), Said ());
	}

	[Fact]
	public void GameOverButtonsReloadTheGame () {
		Said ();
		// The touch at 150,120 reloads the game scene and then shows an ad.
		Run ("touch 150 120");
		Assert.Equal (new[] { "Application.LoadLevel GamePlaySceneplane", "Show Ad" }, Said ().Take (2));
		// The touch at 450,120 shows the ad before the reload and moves CURRENT_LEVEL from 1 to 2.
		Run ("touch 450 120");
		var lines = Said ().ToList ();
		Assert.InRange (lines.IndexOf ("Show Ad"), 0, lines.IndexOf ("Application.LoadLevel GamePlaySceneplane"));
		Assert.Equal (2, Constants.CURRENT_LEVEL);
		Host.Load ();
		Play (Constants.TOTAL_LEVELS);
		// On the last level the same touch leaves CURRENT_LEVEL at TOTAL_LEVELS.
		Run ("touch 450 120");
		Assert.Equal (Constants.TOTAL_LEVELS, Constants.CURRENT_LEVEL);
	}
}
