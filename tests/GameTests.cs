/*
 * Drives the game scene by scene with scripted input and checks what ends up on screen and in
 * PlayerPrefs. Each test calls start, which clears saved prefs, chooses a level, loads a scene and
 * then feeds command lines through Program.command. Later input goes through play, and assertions
 * find scene objects by name. Test parallelization is off because every test shares PlayerPrefs,
 * Time.timeScale, the loaded scene, GameGUI.instance and, in one test, Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test plays the start program's scenes with the lines a player types.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Steps run in a fixed order: prefs are cleared first so coins or scores from an earlier test
	/// cannot leak in, and Levelnum is written before the scene loads so the scene can read it.
	/// </summary>
	static void start (int scene, int level = 0, params string[] lines)
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("Levelnum", level);
		// Time.timeScale goes back to 1 in case an earlier test left it changed.
		Time.timeScale = 1;
		Scenes.register ();
		Engine.load (scene);
		// A zero touch is sent before the test's own lines.
		play ("touch 0 0");
		play (lines);
	}

	/// <summary>
	/// Lines run one after another, so a "wait" line delays everything that follows it.
	/// </summary>
	static void play (params string[] lines)
	{
		foreach (string line in lines) {
			Program.command (line);
		}
	}

	// Held for ten frames, a touch of 1.5 turns the view 11.25 degrees: from one animal to the next.
	static string[] turn (string touch) => new [] { "touch " + touch + " 0", "wait 0.5", "touch 0 0", "wait 1.5" };

	/// <summary>
	/// Uses GameObject's implicit bool conversion, so this is false when Find returns null, as it
	/// does for a missing or inactive object.
	/// </summary>
	static bool shows (string name) => GameObject.Find (name);

	static string text (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	/// <summary>
	/// Transform.Find also reaches inactive children, so callers can check activeSelf on hidden
	/// parts such as Lock or Selected.
	/// </summary>
	static GameObject child (string parent, string name) => GameObject.Find (parent).transform.Find (name).gameObject;

	static string count (string species) => child (species + "Count", "Text").GetComponent<Text> ().text;

	/// <summary>
	/// forward.y is the sine of the view's elevation, so asin gives radians and dividing by Deg2Rad
	/// gives degrees: forward.y of 0.5 gives 0.5236 rad, which is 30 degrees.
	/// </summary>
	static float pitch => MathF.Asin (Camera.main.transform.forward.y) / Mathf.Deg2Rad;

	[Fact]
	public void HuntingLevelShowsCountsAndCompletes ()
	{
		// The animal counts are still hidden 1.9 seconds in and appear by 2.1 seconds.
		start (2, 0, "wait 1.9");
		Assert.False (shows ("DeerCount"));
		Assert.True (GameObject.Find ("Bear").GetComponent<Animation> ().IsPlaying ("Idle"));
		play ("wait 0.2");
		Assert.Equal ("2", count ("Deer"));
		Assert.Equal ("1", count ("Bear"));
		// Two shots a second apart take Deer from 2 to 1, and each turn then faces another animal
		// for one more shot.
		play ("key F", "wait 1", "key F");
		Assert.Equal ("1", count ("Deer"));
		play (turn ("1.5"));
		play ("key F");
		play (turn ("1.5"));
		play ("key F", "wait 1.9");
		Assert.Equal ("0", count ("Deer"));
		Assert.Equal ("0", count ("Bear"));
		Assert.False (shows ("CompletePanel"));
		play ("wait 0.2");
		Assert.True (shows ("NextLevel"));
		Assert.Equal ("3", text ("AnimalsHunted"));
		Assert.Equal ("130", text ("TotalCoins"));
		Assert.Equal (130, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (15, PlayerPrefs.GetInt ("Score"));
		Assert.Equal (1, PlayerPrefs.GetInt ("HuntingLevel"));
	}

	[Fact]
	public void LimitedBulletsRunDryIntoGameOver ()
	{
		// Level 1 starts with 3 bullets. Two presses with no wait between them cost only one
		// bullet, leaving 2 and showing LowAmmo.
		start (2, 1, "wait 0.1");
		Assert.Equal ("3", text ("BulletCount"));
		Assert.False (shows ("LowAmmo"));
		play ("key F", "key F", "wait 1");
		Assert.Equal ("2", text ("BulletCount"));
		Assert.True (shows ("LowAmmo"));
		// The last two bullets leave one Wolf alive, and the game over panel appears between 1.9
		// and 2.1 seconds later.
		play ("key F", "wait 1", "key F", "wait 1.9");
		Assert.Equal ("1", count ("Wolf"));
		Assert.False (shows ("GameOverPanel"));
		play ("wait 0.2");
		Assert.True (shows ("GameOverPanel"));
		Assert.False (shows ("GamePlay"));
	}

	/// <summary>
	/// A turn of -2.9 faces the walking Zebra, and 2.9 faces the attacking Lion. A single shot at
	/// either ends the level, and the Level label reads 2 when Levelnum is 1.
	/// </summary>
	[Theory]
	[InlineData ("-2.9", "Zebra", "Walk")]
	[InlineData ("2.9", "Lion", "Attack")]
	public void ShootingAFriendlyOrAttackedAnimalEndsTheLevel (string touch, string animal, string clip)
	{
		start (2, 1, turn (touch));
		Assert.True (GameObject.Find (animal).GetComponent<Animation> ().IsPlaying (clip));
		play ("key F");
		Assert.True (shows ("GameOverPanel"));
		Assert.Equal ("Level:2", text ("Level"));
	}

	[Fact]
	public void TransportCompletesOnTheHelipadAfterEveryPickup ()
	{
		// The marker turns on only after the second reducetransportcount click, and CompletePanel
		// appears 2.1 seconds after the helipad check, without a NextLevel button.
		start (2, 2, "wait 0.1", "key F");
		Assert.True (shows ("PickupText"));
		play (turn ("1.5"));
		play ("key F", "wait 3");
		Assert.False (shows ("CompletePanel"));
		MapMarker marker = GameObject.Find ("HeliPad").GetComponent<MapMarker> ();
		play ("click GameGUI.reducetransportcount");
		Assert.False (marker.isActive);
		play ("click GameGUI.reducetransportcount");
		Assert.True (marker.isActive);
		Assert.True (shows ("HelipadText"));
		Assert.False (shows ("PickupText"));
		play ("click GameGUI.checkcountonhelipad", "wait 2.1");
		Assert.True (shows ("CompletePanel"));
		Assert.False (shows ("NextLevel"));
	}

	[Fact]
	public void PauseHoldsTheLevelUntilResume ()
	{
		start (2, 0, "click GameGUI.pausepressed", "wait 3");
		AudioListener listener = Camera.main.GetComponent<AudioListener> ();
		Assert.True (shows ("PausePanel"));
		Assert.False (listener.enabled);
		Assert.False (shows ("DeerCount"));
		play ("click GameGUI.resumepressed", "wait 2.1");
		Assert.True (shows ("DeerCount"));
		Assert.True (listener.enabled);
		Assert.False (shows ("PausePanel"));
	}

	[Fact]
	public void RestartHomeAndNextLevelLoadTheirScenes ()
	{
		start (2, 0, "wait 0.1");
		GameGUI first = GameGUI.instance;
		// About one second into the restart, the loading bar is between 0.2 and 0.4 full. The
		// reloaded scene then creates a new GameGUI.instance.
		play ("click GameGUI.restratpressed", "wait 1");
		Assert.InRange (GameObject.Find ("LoadingBar").GetComponent<Image> ().fillAmount, 0.2f, 0.4f);
		play ("wait 3");
		Assert.NotSame (first, GameGUI.instance);
		Assert.False (shows ("LoadingPanel"));
		play ("click GameGUI.nextlevelpressed", "wait 4", "wait 2.1");
		Assert.True (shows ("WolfCount"));
		play ("click GameGUI.homepressed", "wait 4");
		Assert.True (shows ("Heli2"));
	}

	[Fact]
	public void ScopeZoomsFromTheUpgradeAndKicksOnAShot ()
	{
		start (2);
		// The pref is set after the scene loads but before Z is pressed.
		PlayerPrefs.SetInt ("Gun1CurrentScope", 1);
		GunRotation rotation = GameObject.Find ("Player").GetComponent<GunRotation> ();
		// Scoping halves both values: field of view drops from 60 to 30 and sensitivity from 15 to
		// 7.5. A shot raises the pitch by 3 degrees, and it is back at 0 within 0.3 seconds.
		play ("key Z");
		Assert.Equal (30, Camera.main.fieldOfView);
		Assert.Equal (7.5f, rotation.sensitivityX);
		Assert.False (shows ("GunModel"));
		play ("key F");
		Assert.Equal (3, pitch, 2);
		play ("wait 0.3");
		Assert.Equal (0, pitch, 2);
		play ("touch 0 10", "wait 2");
		Assert.Equal (60, pitch, 2);
		play ("key Z");
		Assert.Equal (60, Camera.main.fieldOfView);
		Assert.Equal (15, rotation.sensitivityY);
	}

	[Fact]
	public void ShopCardBuysUpgradesAndSelects ()
	{
		start (1, 0, "click Heli2.buyhelicopter");
		Assert.True (shows ("LowCoinPopup"));
		PlayerPrefs.SetInt ("Coins", 1000);
		play ("click Heli2.buyhelicopter");
		Assert.False (child ("Heli2", "Lock").activeSelf);
		Assert.True (child ("Heli2", "Selected").activeSelf);
		play ("click Heli2.upgradespeedpressed", "click Heli2.upgradespeedpressed", "click Heli2.upgradefuelpressed");
		// From 1000 coins, the purchase and three upgrades spend 680 in total, leaving 320.
		Assert.Equal ("320", text ("Coins"));
		Assert.True (child ("Heli2", "SpeedBar3").activeSelf);
		Assert.False (child ("Heli2", "SpeedUpgrade").activeSelf);
		Assert.Equal ("160", child ("Heli2", "FuelUpgrade").transform.Find ("FuelPrice").GetComponent<Text> ().text);
		play ("click Heli1.selectpressed");
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedHelicopter"));
		Assert.True (child ("Heli1", "Selected").activeSelf);
	}

	[Fact]
	public void LeaderboardPostsAHigherScoreOnce ()
	{
		// Console output is captured so the test can count the "posted" lines, and it is restored
		// before the assertions run.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		start (1);
		PlayerPrefs.SetInt ("Score", 50);
		// Posting the same score of 50 twice must give exactly one "posted" line.
		play ("click Leaderboard.directscorepost", "click Leaderboard.directscorepost", "click Leaderboard.ShowLeaderBoard");
		Console.SetOut (console);
		Assert.True (Social.localUser.authenticated);
		Assert.Single (output.ToString ().Split ('\n'), line => line.Contains ("posted"));
		Assert.Contains ("hunters best 50", output.ToString ());
	}
}
