/*
 * Drives the vehicle and track selection menus, the rate-us panel and the return home through tap
 * calls, then checks the outcome through screen visibility, displayed text, the coin count, stored
 * PlayerPrefs values and log lines. The lock checks show that each test starts with only vehicle 0
 * unlocked.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest {

	[Fact]
	public void anUnlockedVehicalIsSelectedAndTheScreenLeadsBackOrOn () {
		openVehicals ();
		Assert.False (visible ("Lock0"));
		Assert.True (visible ("Lock1"));
		// Storing 1 first and reading back with a default of 1 means the check passes only if
		// selecting vehicle 0 actually wrote 0.
		PlayerPrefs.SetInt (Constants.SELECTED_VEHICAL, 1);
		tap ("VehicalSelection selectVehical 0");
		Assert.Equal (0, PlayerPrefs.GetInt (Constants.SELECTED_VEHICAL, 1));
		Assert.Contains ("Flurry: vehicle-0-selected", log);
		tap ("VehicalSelection openGameModes");
		Assert.True (visible ("GameModes"));
		// Returning from GameModes to vehicle selection shows the route works both ways before the
		// test moves on to tracks.
		tap ("GameModes openVehicalSelections");
		tap ("VehicalSelection openTrackSelection");
		Assert.True (visible ("TrackSelection"));
		Assert.False (visible ("VehicalSelection"));
	}

	[Fact]
	public void aLockedVehicalCantBeSelected () {
		openVehicals ();
		tap ("VehicalSelection selectVehical 1");
		// No key at all means the locked tap stored nothing, not even a default.
		Assert.False (PlayerPrefs.HasKey (Constants.SELECTED_VEHICAL));
		Assert.DoesNotContain ("vehicle-1-selected", log);
	}

	[Fact]
	public void buyingWithTooFewCoinsOpensTheCashShop () {
		// 99 coins is one short of the price; the next test starts with 150 and is left with 50,
		// so vehicle 1 costs 100.
		PlayerPrefs.SetInt (Constants.TOTAL_CASH, 99);
		openVehicals ();
		tap ("VehicalSelection buyVehical 1");
		Assert.True (visible ("CashShop"));
		Assert.True (visible ("Lock1"));
		Assert.Equal (99, coins);
	}

	[Fact]
	public void buyingWithEnoughCoinsUnlocksAndTheMenuShowsTheRest () {
		PlayerPrefs.SetInt (Constants.TOTAL_CASH, 150);
		openVehicals ();
		tap ("VehicalSelection buyVehical 1");
		Assert.False (visible ("Lock1"));
		Assert.False (visible ("CashShop"));
		Assert.Equal (50, coins);
		Assert.Contains ("Flurry: vehicle-1-purchased", log);
		// Buying an owned vehicle again must not charge: coins stay at 50.
		tap ("VehicalSelection buyVehical 1");
		Assert.Equal (50, coins);
		tap ("VehicalSelection selectVehical 1");
		// The default of 0 means only a stored 1 passes.
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.SELECTED_VEHICAL, 0));
		tap ("VehicalSelection openGameModes");
		tap ("GameModes openMainMenu");
		// The main menu shows the remaining coins as the amount followed by a dollar sign.
		Assert.Equal ("50$", text ("Cash"));
	}

	[Fact]
	public void pickingATrackStartsTheRunOnIt () {
		openVehicals ();
		tap ("VehicalSelection openTrackSelection");
		tap ("TrackSelection openVehicalSelection");
		Assert.True (visible ("VehicalSelection"));
		tap ("VehicalSelection openTrackSelection");
		tap ("TrackSelection selectTrack 1");
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0));
		Assert.False (visible ("TrackSelection"));
		// Choosing track 1 loads Track1, and the start countdown reads 3.
		Assert.True (visible ("Track1"));
		Assert.Equal ("3", text ("StartCounter"));
	}

	[Fact]
	public void rateUsYesOpensTheStorePageAndNoCloses () {
		// With the count preset to 2, finishing this run makes the panel appear.
		PlayerPrefs.SetInt (Constants.RATEUS_COUNT, 2);
		startRun (0);
		tap ("touch Finish");
		Assert.True (visible ("RateUsPanel"));
		Assert.Contains ("Flurry: rateus-in-game", log);
		tap ("RateUsPanel rateUsYes");
		Assert.False (visible ("RateUsPanel"));
		Assert.Contains ("Flurry: rateus-yes", log);
		Assert.Contains ("Application.OpenURL: market://details?id=com.example.game", log);
		// The yes answer closed the panel, so the test reopens it directly through the
		// GameManager's script to check the no answer.
		GameObject.Find ("Gameplay").GetComponent<GameManager> ().rumgScript.openRateUsPannel ();
		tap ("RateUsPanel rateUsNo");
		Assert.False (visible ("RateUsPanel"));
		Assert.Contains ("Flurry: rateus-no", log);
	}

	[Fact]
	public void homeAfterARunShowsTheMenuWithTheCoinsWon () {
		startRun (0);
		tap ("touch Finish");
		tap ("Home Press");
		Assert.True (visible ("MainMenu"));
		// One finished run on vehicle 0 from zero coins shows 50 on the menu, and the gameplay
		// object, the track and the spawned bus clone are gone.
		Assert.Equal ("50$", text ("Cash"));
		Assert.False (visible ("Gameplay"));
		Assert.False (visible ("Track0"));
		Assert.False (visible ("Bus(Clone)"));
	}
}
