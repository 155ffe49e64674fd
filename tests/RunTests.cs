/*
 * Checks a run on a track: the countdown, the free and challenge timers, road progress, turn
 * arrows, checkpoints, finishing and best times, failing and continuing with a video, and the
 * pause menu. Every wait runs 0.05 s frames, so timings are asserted within a frame's margin.
 */
using IxviDor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest {

	/// <summary>
	/// These read the UI through GameObject.Find, which finds only active objects, so they throw if
	/// the object is hidden.
	/// </summary>
	static float progress { get { return GameObject.Find ("Progress").GetComponent<Scrollbar> ().value; } }

	static float timeBar { get { return GameObject.Find ("Fill").GetComponent<RectTransform> ().sizeDelta.x; } }

	static FTimer timer { get { return GameObject.Find ("Timer").GetComponent<FTimer> (); } }

	[Fact]
	public void aFreeRunCountsDownThenDrivesTheChosenVehicalAndCountsUp () {
		// Marks vehicle 1 unlocked first, so selecting it is allowed.
		PlayerPrefs.SetInt (Constants.UNLOCKED_VEHICAL + 1, 1);
		openVehicals ();
		tap ("VehicalSelection selectVehical 1");
		tap ("VehicalSelection openTrackSelection");
		tap ("TrackSelection selectTrack 1");
		Assert.Equal ("3", text ("StartCounter"));
		Assert.False (visible ("Timer"));
		// Each wait(1) is 20 frames; the counter shows 3, 2, 1, then is gone once the run starts.
		wait (1);
		Assert.Equal ("2", text ("StartCounter"));
		wait (1);
		Assert.Equal ("1", text ("StartCounter"));
		wait (1);
		Assert.False (visible ("StartCounter"));
		RCC_CarControllerV3 car = RCC.playerVehicle;
		Assert.True (car.engineRunning);
		Assert.Equal (35, car.steerAngle);
		Assert.Equal (0.2f, car.clutchInertia);
		Assert.Equal (140, car.maxspeed);
		// Exact Vector3 equality: the car is placed at the first child of Track1.
		Assert.Equal (GameObject.Find ("Track1").transform.GetChild (0).position, car.transform.position);
		Assert.Equal (new Color (0.2f, 0.4f, 1), car.GetComponent<ChangeBusMaterial> ().mats [0].color);
		wait (65);
		Assert.Equal ("01:05", text ("Time"));
	}

	[Fact]
	public void aChallengeRunCountsDownWithTheTimeBarAndTicksUnderTenSeconds () {
		startRun (1, 1);
		Assert.False (GameObject.Find ("Time").GetComponent<Text> ().enabled);
		wait (60);
		Assert.InRange (timer.getCurrentTime (), 59.9f, 60.1f);
		// The bar's width after 60 s is checked with the same small margin as the timer.
		Assert.InRange (timeBar, 99.8f, 100.2f);
		wait (49);
		// Ticking is absent 109 s into the run and present by 111 s.
		Assert.DoesNotContain ("sound: clockTicking", log);
		wait (2);
		Assert.Contains ("sound: clockTicking", log);
	}

	[Fact]
	public void theTimerShowsMinutesAndSecondsAndStopsAtZero () {
		startRun (1, 1);
		Assert.Equal ("01:15", timer.getFormatedTime (75));
		// 9.9 s shows as 00:09, so seconds are truncated, not rounded.
		Assert.Equal ("00:09", timer.getFormatedTime (9.9f));
		wait (125);
		Assert.Equal (0, timer.getCurrentTime ());
	}

	[Fact]
	public void roadProgressFollowsTheRoadAndACheckpointPassedAgainChangesNothing () {
		startRun (0);
		tap ("touch Road1");
		Assert.Equal (300 / 700f, progress, 3);
		tap ("touch Road2");
		Assert.Equal (500 / 700f, progress, 3);
		tap ("touch Road1");
		// Touching Road1 again after Road2 leaves progress at 500/700, so an earlier road never
		// lowers it.
		Assert.Equal (500 / 700f, progress, 3);
		tap ("touch Road3");
		Assert.Equal (1, progress);
	}

	[Fact]
	public void aTurnShowsItsArrowWithTheTurnSound () {
		startRun (0);
		tap ("touch LeftTurn");
		Assert.True (visible ("LeftArrow"));
		Assert.False (visible ("RightArrow"));
		Assert.Contains ("sound: turn", log);
		wait (1);
		Assert.False (visible ("LeftArrow"));
		tap ("touch RightTurn");
		Assert.True (visible ("RightArrow"));
		wait (1);
		// Cleared so the absence of the turn sound refers only to the Road1 touch.
		clearLog ();
		tap ("touch Road1");
		Assert.DoesNotContain ("sound: turn", log);
		Assert.False (visible ("LeftArrow") || visible ("RightArrow"));
	}

	[Fact]
	public void trafficIsBackInPlaceWhenTheTrackIsShownAgain () {
		startRun (0);
		Vector3 place = GameObject.Find ("Traffic").transform.localPosition;
		GameObject.Find ("Traffic").transform.localPosition = new Vector3 (40, 0, 0);
		tap ("PauseBtn Press");
		tap ("Home Press");
		startRun (0);
		// Traffic moved in one run is back at its first local position in the next run, after
		// leaving through pause and home.
		Assert.Equal (place, GameObject.Find ("Traffic").transform.localPosition);
	}

	[Fact]
	public void aCheckpointSmilesInTimeAndFrownsWhenLate () {
		startRun (0);
		tap ("touch Checkpoint");
		Assert.Contains ("sound: checkpoint", log);
		Assert.True (visible ("Smile"));
		wait (1.5f);
		Assert.False (visible ("Smile"));
		// The 20 s wait makes the second checkpoint late, so it frowns.
		wait (20);
		tap ("touch Checkpoint");
		Assert.True (visible ("Angry"));
		Assert.False (visible ("Smile"));
		wait (1.5f);
		Assert.False (visible ("Angry"));
	}

	[Fact]
	public void finishingGivesCoinsTheBestTimeAndTheCompletePanel () {
		startRun (1);
		wait (5);
		tap ("touch Finish");
		Assert.True (visible ("CompletePanel"));
		Assert.Equal ("100", text ("Reward"));
		Assert.Equal ("100", text ("Coins"));
		Assert.Equal (100, coins);
		Assert.Equal ("02:24", text ("BestTime"));
		Assert.Contains ("MoPub: interstitial interstitial_unit shown", log);
	}

	/// <summary>
	/// A run finished 5 s after the countdown, then a restarted one finished after 8 s.
	/// </summary>
	static void finishTwice (int mode) {
		startRun (mode);
		wait (5);
		tap ("touch Finish");
		tap ("Restart Press");
		// Covers the restarted run's 3 s countdown, so the second run lasts 8 s.
		wait (3);
		wait (8);
		tap ("touch Finish");
	}

	[Fact]
	public void theBestTimeIsKeptPerModeAndTrack () {
		finishTwice (0);
		Assert.Equal ("00:08", text ("CurrentTime"));
		Assert.Equal ("00:05", text ("BestTime"));
		// The key is BEST_TIME plus the mode digit and the track digit; only mode 0 track 0 is
		// saved.
		Assert.Equal (5, PlayerPrefs.GetInt (Constants.BEST_TIME + "00"));
		Assert.False (PlayerPrefs.HasKey (Constants.BEST_TIME + "01"));
		Assert.False (PlayerPrefs.HasKey (Constants.BEST_TIME + "10"));
		tap ("Home Press");
		finishTwice (1);
		Assert.Equal ("02:21", text ("CurrentTime"));
		// In mode 1 the earlier 02:24 is kept over the later 02:21, so there the larger time
		// counts as best.
		Assert.Equal ("02:24", text ("BestTime"));
	}

	[Fact]
	public void aCrashFailsTheRunAndATimeOutOffersAVideoThatContinues () {
		startRun (0);
		tap ("touch Traffic");
		Assert.True (visible ("FailPanel"));
		Assert.Contains ("sound: accident", log);
		Assert.False (GameObject.Find ("Traffic").GetComponent<RCC_AICarController> ().enabled);
		tap ("Home Press");
		startRun (1);
		wait (150);
		Assert.True (visible ("WatchVideoPanel"));
		tap ("WatchVideo Press");
		Assert.False (visible ("WatchVideoPanel"));
		// The video continues the run with about 60 s on the timer.
		Assert.InRange (timer.getCurrentTime (), 59.9f, 60);
		wait (30);
		Assert.InRange (timer.getCurrentTime (), 29.9f, 30);
	}

	[Fact]
	public void aTimeOutWithNoVideoChanceLeftFailsTheRun () {
		startRun (1);
		wait (150.1f);
		// Two continues are taken; the third time-out shows no video panel and fails the run.
		tap ("WatchVideo Press");
		wait (60.1f);
		tap ("WatchVideo Press");
		wait (60.1f);
		Assert.False (visible ("WatchVideoPanel"));
		Assert.True (visible ("FailPanel"));
	}

	[Fact]
	public void pauseFreezesTheRunResumeGoesOnAndRestartBeginsAgain () {
		startRun (0);
		wait (2);
		tap ("PauseBtn Press");
		Assert.True (visible ("PausePanel"));
		string paused = text ("Time");
		wait (5);
		// While paused, 5 s of frames leave the time text unchanged.
		Assert.Equal (paused, text ("Time"));
		tap ("Resume Press");
		Assert.False (visible ("PausePanel"));
		wait (2);
		Assert.NotEqual (paused, text ("Time"));
		tap ("PauseBtn Press");
		tap ("Restart Press");
		Assert.False (visible ("PausePanel"));
		Assert.Equal ("3", text ("StartCounter"));
		wait (1.5f);
		tap ("PauseBtn Press");
		tap ("Restart Press");
		// Restarting 1.5 s into a countdown starts a fresh 3 s countdown: after 2.5 s the timer is
		// still hidden, after 3 s it reads 00:00.
		wait (2.5f);
		Assert.False (visible ("Timer"));
		wait (0.5f);
		Assert.Equal ("00:00", text ("Time"));
		// Two restarts must leave exactly one bus clone among the root objects.
		Assert.Single (Engine.roots, go => go.name == "Bus(Clone)");
	}
}
