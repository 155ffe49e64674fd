using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One game per test process, started as the start does it: the splash is loaded once, then each
/// test begins on a fresh main menu with nothing saved and nothing paid. What the game prints is
/// kept in log.
/// </summary>
public abstract class GameTest {
	static readonly StringWriter output = new StringWriter ();
	protected static readonly bool splashShownFirst;
	protected static readonly string launchLog;

	static GameTest () {
		Console.SetOut (output);
		Host.start ("MainMenu");
		Engine.RunFrames (0.9f);
		splashShownFirst = visible ("Splash") && !visible ("MainMenu");
		Engine.RunFrames (2.1f);
		launchLog = output.ToString ();
	}

	protected GameTest () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		PlayerPrefs.DeleteAll ();
		BillingService.paid.Clear ();
		cashBundlesManager.hideCashBundleS ();
		reload ();
	}

	protected static string log { get { return output.ToString (); } }

	protected static void clearLog () { output.GetStringBuilder ().Clear (); }

	protected static void reload (string scene = "MainMenu") {
		clearLog ();
		SceneManager.LoadScene (scene);
		Engine.RunFrames (0.1f);
	}

	protected static void tap (string line) { Host.run (line); }

	protected static void wait (float seconds) { Engine.RunFrames (seconds); }

	protected static bool visible (string name) { return GameObject.Find (name) != null; }

	protected static string text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }

	protected static string icon (string name) {
		Image image = GameObject.Find (name).GetComponent<Image> ();
		return (image.overrideSprite ?? image.sprite).name;
	}

	protected static int coins { get { return PlayerPrefs.GetInt (Constants.TOTAL_CASH, 0); } }

	protected static void openVehicals (int mode = 0) {
		tap ("MainMenu openGameModes");
		tap ("GameModes selectGameMode " + mode);
		tap ("GameModes openVehicalSelections");
	}

	/// <summary>
	/// Through the menus to a run on the track, past its 3-2-1 countdown.
	/// </summary>
	protected static void startRun (int mode, int track = 0) {
		openVehicals (mode);
		tap ("VehicalSelection openTrackSelection");
		tap ("TrackSelection selectTrack " + track);
		wait (3);
	}
}
