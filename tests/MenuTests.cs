/*
 * Checks the launch, the main menu, settings, the game mode screen and the ads demo scene. Each
 * test starts from a fresh main menu, drives it with tap lines, then checks what was printed,
 * which objects are found, icon sprite names and saved PlayerPrefs values. Since GameObject.Find
 * only finds active objects, visible tells whether a panel is shown.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void launchStartsThePluginsThenLoadsTheMainMenuAfterOneSecond () {
		Assert.True (splashShownFirst);
		Assert.True (visible ("MainMenu"));
		Assert.True (visible ("Plugins"));
		// Holds where the previous expected line was found, so each line must appear after it;
		// this checks the launch order, not just presence.
		int at = -1;
		foreach (string line in new string[] { "Flurry: session started", "MoPub: initialized", "Flurry: GameLaunch", "OneSignal: initialized", "MoPub: plugins loaded for banner_unit", "MoPub: banner banner_unit created" }) {
			// The line itself is passed as the message, so a failure names the one that is missing
			// or out of order.
			Assert.True (launchLog.IndexOf (line) > at, line);
			at = launchLog.IndexOf (line);
		}
	}

	[Fact]
	public void mainMenuPlaysMusicShowsTheCoinsAndTheTutorial () {
		PlayerPrefs.SetInt (Constants.TOTAL_CASH, 250);
		reload ();
		Assert.Equal ("250$", text ("Cash"));
		Assert.Contains ("sound: MMMusic", log);
		tap ("MainMenu openTuttorialPanel");
		Assert.True (visible ("Tutorial"));
		tap ("MainMenu closeTuttorialPanel");
		Assert.False (visible ("Tutorial"));
	}

	[Fact]
	public void settingsOpenWithAnAdAndCloseAndExitQuitsOrCancels () {
		bool quit = false;
		Action onQuit = () => quit = true;
		tap ("MainMenu openSettings");
		Assert.True (visible ("SettingPanel"));
		Assert.Contains ("MoPub: interstitial interstitial_unit shown", log);
		Assert.Contains ("Flurry: settings-btn-click", log);
		tap ("MainMenu closeSettings");
		Assert.False (visible ("SettingPanel"));
		// Application.quitting is static and outlives the test, so the handler is added only
		// inside try and always removed in finally.
		Application.quitting += onQuit;
		try {
			tap ("MainMenu openExit");
			tap ("MainMenu exitCancel");
			Assert.False (visible ("ExitPanel"));
			Assert.False (quit);
			tap ("MainMenu openExit");
			tap ("MainMenu exitOk");
			Assert.True (quit);
		} finally {
			Application.quitting -= onQuit;
		}
	}

	[Fact]
	public void musicOffPausesAllAudioAndIsSavedAndOnUndoesIt () {
		tap ("MainMenu openSettings");
		// Cleared after opening settings, so the check below sees only what the music click
		// printed: no click sound once the listener is paused.
		clearLog ();
		tap ("MainMenu musicBtnClick");
		Assert.Equal ("musicOff", icon ("MusicIcon"));
		Assert.True (AudioListener.pause);
		// The default is 1 so that a missing key fails; the check after turning music back on uses
		// 0 for the same reason.
		Assert.Equal (0, PlayerPrefs.GetInt (Constants.MUSIC, 1));
		Assert.DoesNotContain ("sound: normalClick", log);
		tap ("MainMenu openSettings");
		Assert.Contains ("interstitial_unit shown", log);
		Assert.True (AudioListener.pause);
		tap ("MainMenu musicBtnClick");
		Assert.Equal ("musicOn", icon ("MusicIcon"));
		Assert.False (AudioListener.pause);
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.MUSIC, 0));
	}

	[Fact]
	public void soundOffSilencesTheEffectsButNotTheMusic () {
		tap ("MainMenu openSettings");
		tap ("MainMenu soundBtnClick");
		Assert.Equal ("soundOff", icon ("SoundIcon"));
		Assert.Equal (0, PlayerPrefs.GetInt (Constants.SOUND, 1));
		// reload does not clear PlayerPrefs, so the fresh menu shows whether the sound setting
		// survives a scene load: music still plays, clicks do not.
		reload ();
		tap ("MainMenu openTuttorialPanel");
		Assert.Contains ("sound: MMMusic", log);
		Assert.DoesNotContain ("sound: normalClick", log);
	}

	[Fact]
	public void aGameModeIsSavedHighlightedAndLeadsToTheVehicals () {
		tap ("MainMenu openGameModes");
		tap ("GameModes selectGameMode 0");
		// Choosing mode 1 after 0 checks that the later choice replaces the earlier one, in both
		// the saved value and the icons.
		tap ("GameModes selectGameMode 1");
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0));
		Assert.Equal ("challangeModeSelected", icon ("ChallangeMode"));
		Assert.Equal ("freeMode", icon ("FreeMode"));
		tap ("GameModes openVehicalSelections");
		Assert.True (visible ("VehicalSelection"));
		Assert.Contains ("Flurry: gamemode-1-selected", log);
		Assert.Contains ("Tappx: interstitial shown", log);
	}

	[Fact]
	public void withNoModeChosenTheModesStayAndBackLeadsToTheMenu () {
		tap ("MainMenu openGameModes");
		tap ("GameModes openVehicalSelections");
		Assert.True (visible ("GameModes"));
		Assert.False (visible ("VehicalSelection"));
		tap ("GameModes openMainMenu");
		Assert.True (visible ("MainMenu"));
	}

	[Fact]
	public void adsDemoShowsEachAdAndTheVideoAddsCoins () {
		reload ("Demo");
		foreach (string method in new string[] { "showBanner", "hideBanner", "destroyBanner", "showInterstitial", "showInterstitialCallback", "showChartboostInterstitial", "showRewardedVideo", "logEvent" }) {
			tap ("Demo " + method);
		}
		Assert.Matches ("banner banner_unit (shown|created)", log);
		Assert.Contains ("banner banner_unit hidden", log);
		Assert.Contains ("banner banner_unit destroyed", log);
		Assert.Contains ("Ad-Show", log);
		Assert.Contains ("Ad-Hide", log);
		// Exactly two interstitials, from either unit name through the optional _2 suffix.
		Assert.Equal (2, System.Text.RegularExpressions.Regex.Matches (log, "interstitial interstitial_unit(_2)? shown").Count);
		Assert.Contains ("Chartboost: interstitial shown at Play Button", log);
		Assert.Equal ("Total Coins: 100", text ("Coins"));
		// logEvent is tapped last, so its event must be the final line printed.
		Assert.EndsWith ("Flurry: play-btn-click", log.TrimEnd ());
	}
}
