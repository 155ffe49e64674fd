/*
 * Runs one race at a time on top of the screens reached through sharedContent. startGame spawns
 * the chosen vehicle on the chosen track and starts a 3-2-1 countdown, which clears isGameover and
 * starts timerScript; Update then counts time since the last checkpoint and, in mode 1, watches
 * the countdown. A run ends through trackComplete, gameover, or gameoverTimer when mode 1 time
 * runs out, and restartBtnClick and homeBtnClick tear it down. Mode, track and vehicle index are
 * read from PlayerPrefs on each use, so they must be saved before startGame runs.
 */
using UnityEngine;
using System.Collections;
using IxviDor;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public SharedContent sharedContent;
	public FTimer timerScript;
	public Levels levelsScript;
	public ProgressBarController progressbar;
	public TimeProgressController timeProgressScript;
	public RUMGController rumgScript;
	public RCC_CarControllerV3 vehical;
	public Text checkpointTimeText;
	public Text startCounterText;

	public GameObject smileEmojie;
	public GameObject angryEmojie;
	/// <summary>
	/// Seconds since the run started or the last checkpoint; it grows only while isGameover is
	/// false, and checkpointCross compares it with the checkpoint's allowed time and resets it.
	/// </summary>
	public float checkPointTime;

	/// <summary>
	/// Seconds handed to timerScript.startTimer when a rewarded video continues a run that ran out
	/// of time.
	/// </summary>
	public float wVCountinueTime = 60;

	private RCC_CarControllerV3 activeVehical;

	/// <summary>
	/// Starts true so Update does nothing before the first countdown ends; every end path sets it
	/// true again.
	/// </summary>
	private bool isGameover = true;

	/// <summary>
	/// Lets the ticking sound start once per run; startGame sets it back to true.
	/// </summary>
	private bool canPlayTickingSound = true;

	public int rewardOnEasyMode = 50;
	public int rewardOnChallangeMode = 100;
	/// <summary>
	/// Timeouts per run that offer the watch-video panel before gameoverTimer falls through to
	/// gameover; with 2, the third timeout ends the run. startGame resets the used count.
	/// </summary>
	public int watchVideoChances = 2;
	private int usedWatchVideoChances = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!isGameover) {
			checkPointTime += Time.deltaTime;
		}
		// Reaching zero calls gameoverTimer, whose paths all set isGameover, so this fires once
		// per timeout.
		if (!isGameover && PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 1 && timerScript.getCurrentTime () <= 0) {
			gameoverTimer ();
		}
		if (!isGameover && PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 1) {
			if (canPlayTickingSound && timerScript.getCurrentTime () < 10) {
				canPlayTickingSound = false;
				GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.CLOCKTICKING);
			}
		}
		if (!isGameover && PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 1) {
			// Fraction of the track's challenge time left, e.g. 75 of 150 seconds gives 0.5 and a
			// half-width bar.
			timeProgressScript.setProgress (timerScript.getCurrentTime () / levelsScript.levelInfos [PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0)].challangeTime);
		}
	}

	void gameoverTimer(){
		// A continue offer pauses the run through gameoverCommon without the fail panel; only when
		// the chances are used up does gameover show it.
		if (usedWatchVideoChances <watchVideoChances) {
			usedWatchVideoChances ++;
			sharedContent.gameplayUI.watchVideoPanel.SetActive (true);
			gameoverCommon ();
		} else {
			gameover ();
		}
	}

	public void watchVideoContinue(){
		// The run resumes only if the callback's first argument equals the completion string;
		// otherwise the panel stays open and the run stays over.
		GVAdsManager.instance.ShowRewardedVideo (delegate(string network, string callback) {
			if (network == "incentivized_result_complete") {
				sharedContent.gameplayUI.watchVideoPanel.SetActive (false);
				isGameover = false;
				timerScript.startTimer (wVCountinueTime);
				timerScript.restartReverseCounter ();
				// Undoes gameoverCommon: engine back on and the vehicle registered with RCC again.
				activeVehical.engineRunning = true;
				RCC.RegisterPlayerVehicle (activeVehical, true, true);
			}
		});
	}

	public void gameover(){
		// The best-time key is BEST_TIME followed by mode and track, e.g. mode 1 on track 3 reads
		// best_time13; 0 shows when nothing is saved.
		sharedContent.gameplayUI.lvlFailBestText.GetComponent<Text> ().text = timerScript.getFormatedTime (PlayerPrefs.GetInt (Constants.BEST_TIME + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0), 0));
		sharedContent.gameplayUI.trackFailPanel.SetActive (true);
		timerScript.unsetReverseCounter ();
		// With the counter odd, gameoverCommon shows the Chartboost interstitial.
		if (PlayerPrefs.GetInt (Constants.RATEUS_COUNT, 1) % 2 == 0) {
			GVAdsManager.instance.ShowInterstitial ();
		}
		gameoverCommon ();
	}

	void gameoverCommon(){
		GTSoundManager.instance_.stopClockTicking ();
		isGameover = true;
		timerScript.stopTimer ();
		RCC.DeRegisterPlayerVehicle ();
		activeVehical.engineRunning = false;
		// RATEUS_COUNT rises by one in each startGame from a default of 1, so runs alternate: the
		// first sees 2 and gets ShowInterstitial from gameover, the second sees 3 and gets this
		// call.
		if (PlayerPrefs.GetInt (Constants.RATEUS_COUNT, 1) % 2 == 1) {
			GVAdsManager.instance.showChartboostInterstitial (GVAdsManager.GVCBLocation.LevelFail);
		}
		// Event name holds the mode and that mode's session count, e.g. mode_0_session_4_fail.
		GVAnalyticsManager.instance.LogEvent ("mode_" + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + "_session_" + PlayerPrefs.GetInt (Constants.GAME_SESSION_COUNT + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0), 1) + "_fail");
	}

	void openRateUsAndAd(){
		// Odd counts open the rate-us panel and even counts show an interstitial, so each
		// completed run gets one of the two.
		if (PlayerPrefs.GetInt (Constants.RATEUS_COUNT, 1) % 2 == 1) {
			rumgScript.openRateUsPannel ();
		} else {
			GVAdsManager.instance.ShowInterstitial ();
		}
	}

	public void startGame(){

		// Per-mode run counter stored under GAME_SESSION_COUNT plus the mode, e.g.
		// game_session_count1; the first run stores 1, and the analytics events read it back.
		PlayerPrefs.SetInt (Constants.GAME_SESSION_COUNT+PlayerPrefs.GetInt(Constants.SELECTED_MODE,0), PlayerPrefs.GetInt(Constants.GAME_SESSION_COUNT+PlayerPrefs.GetInt(Constants.SELECTED_MODE,0),0)+1);
		// Advanced on every start, restarts included; its parity picks which ads and prompts the
		// end of the run shows.
		PlayerPrefs.SetInt (Constants.RATEUS_COUNT, PlayerPrefs.GetInt (Constants.RATEUS_COUNT, 1) + 1);

		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		// Lowered for the race; homeBtnClick raises it back to 0.8.
		GTSoundManager.instance_.setBGSoundVolume (0.1f);

		canPlayTickingSound = true;
		usedWatchVideoChances = 0;
		sharedContent.gameplayUI.totalCoinsText.GetComponent<Text> ().text = PlayerPrefs.GetInt (Constants.TOTAL_CASH, 0) + "";
		timerScript.gameObject.SetActive (false);
		checkPointTime = 0;
		sharedContent.gameplayUI.gameplayPanel.SetActive (true);
		sharedContent.trackSelection.gameObject.SetActive (false);

		int selectedVehicalIndex = PlayerPrefs.GetInt (Constants.SELECTED_VEHICAL, 0);
		int selectedTrackIndex = PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0);
		// restartBtnClick and homeBtnClick destroy this instance before a new run or the menu.
		activeVehical = RCC.SpawnRCC (vehical, levelsScript.levelInfos[selectedTrackIndex].startingPos.position, levelsScript.levelInfos[selectedTrackIndex].startingPos.rotation, true, true, false);
		// Handling values come from vehicalSelection.vehicals at the saved index, so that index
		// must lie within the array.
		activeVehical.steerAngle = sharedContent.vehicalSelection.vehicals [selectedVehicalIndex].maxSteeringAngle;
		activeVehical.clutchInertia = sharedContent.vehicalSelection.vehicals [selectedVehicalIndex].clutchInertia;
		activeVehical.maxspeed = sharedContent.vehicalSelection.vehicals [selectedVehicalIndex].maxSpeed;

		// Components added here tie the new vehicle to this track's direction and distance helpers
		// and route its finish, checkpoint and crash hits back to this manager.
		RoadDirections.VehicalRoadDirections vrd = activeVehical.gameObject.AddComponent<RoadDirections.VehicalRoadDirections> ();
		vrd.roadDirectionsScript = levelsScript.levelInfos [selectedTrackIndex].roadDirectionsScript;

		FRoadDistCalVehical frdc = activeVehical.gameObject.AddComponent<FRoadDistCalVehical> ();
		frdc.fRoadDistCalScript = levelsScript.levelInfos [selectedTrackIndex].roadDistCalScript;

		VehicalFinishCollider vfc = activeVehical.gameObject.AddComponent<VehicalFinishCollider> ();
		vfc.gameManager = this;

		progressbar.resetProgressBar ();
		levelsScript.levelInfos[selectedTrackIndex].environment.SetActive (true);
		levelsScript.levelInfos [selectedTrackIndex].roadDistCalScript.resetDistCheckpoints ();

		// In mode 1 the time bar starts full and the timer's image and text are hidden;
		// homeBtnClick shows them again.
		if (PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 1) {
			timeProgressScript.setProgress (1);
			timeProgressScript.gameObject.SetActive (true);
			hideTimebarImgs (true);
		}
		StartCoroutine (startEngineCountdown());
	}

	IEnumerator startEngineCountdown(){
		// Shows 3, 2 and 1 one second apart; WaitForSeconds uses scaled time, so pausing holds the
		// countdown.
		for (int i=3; i>=1; i--) {
			startCounterText.text = i+"";
			startCounterText.gameObject.SetActive (true);
			yield return new WaitForSeconds (1);
		}
		timerScript.gameObject.SetActive (true);
		isGameover = false;
		activeVehical.StartEngine (true);
		// Mode 0 counts up from zero; mode 1 counts down from the track's challangeTime.
		if (PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 0) {
			timerScript.startTimer (0);
		} 
		else if(PlayerPrefs.GetInt(Constants.SELECTED_MODE,0)==1){
			timerScript.setReverseCounter(levelsScript.levelInfos[PlayerPrefs.GetInt(Constants.SELECTED_TRACK,0)].challangeTime);
		}
	}

	void hideTimebarImgs(bool status){
		timerScript.gameObject.GetComponent<Image>().enabled = !status;
		timerScript.timeText.enabled = !status;
	}

	public void pauseBtnClick(){
		GVAdsManager.instance.ShowInterstitial ();
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		// Time scale 0 freezes Time.deltaTime, so checkpoint time and the countdown coroutine stop
		// while paused.
		Time.timeScale = 0;
		sharedContent.gameplayUI.pausePanel.SetActive (true);
	}

	public void resumeBtnClick(){
		
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		Time.timeScale = 1;
		sharedContent.gameplayUI.pausePanel.SetActive (false);
	}

	public void restartBtnClick(){
		// Restart can come from the pause panel, so time scale is set back before the next run.
		Time.timeScale = 1;
		isGameover = true;
		sharedContent.gameplayUI.pausePanel.SetActive (false);
		sharedContent.gameplayUI.trackCompletePanel.SetActive (false);
		sharedContent.gameplayUI.trackFailPanel.SetActive (false);
		sharedContent.gameplayUI.watchVideoPanel.SetActive (false);
		// Stops a countdown still running, so it cannot start the new run early.
		StopAllCoroutines ();
		Destroy (activeVehical.gameObject);
		startGame();
	}

	public void homeBtnClick(){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		// Undoes startGame's race settings: full background volume, normal time, timer image and
		// text shown again.
		GTSoundManager.instance_.setBGSoundVolume (0.8f);
		Time.timeScale = 1;
		isGameover = true;
		sharedContent.gameplayUI.pausePanel.SetActive (false);
		sharedContent.gameplayUI.trackCompletePanel.SetActive (false);
		sharedContent.gameplayUI.trackFailPanel.SetActive (false);
		sharedContent.gameplayUI.watchVideoPanel.SetActive (false);
		StopAllCoroutines ();
		Destroy (activeVehical.gameObject);
		sharedContent.gameplayUI.gameplayPanel.SetActive (false);
		sharedContent.mainMenu.gameObject.SetActive (true);
		sharedContent.mainMenu.zRefresh ();
		timeProgressScript.gameObject.SetActive (false);
		timerScript.stopTimer ();
		timerScript.unsetReverseCounter ();
		hideTimebarImgs (false);
		// Turns off every track's environment, not just the current one.
		for (int i = 0; i < levelsScript.levelInfos.Length; i++) {
			levelsScript.levelInfos [i].environment.SetActive (false);
		}
	}

	public void trackComplete(){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.LVLCOMPLETE);
		if (PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 0) {
			// Mode 0 adds rewardOnEasyMode and mode 1 adds rewardOnChallangeMode; any other mode
			// adds nothing and leaves the reward text unchanged.
			PlayerPrefs.SetInt (Constants.TOTAL_CASH,PlayerPrefs.GetInt(Constants.TOTAL_CASH,0)+rewardOnEasyMode);
			sharedContent.gameplayUI.trackCompleteRewardText.GetComponent<Text>().text = rewardOnEasyMode+"";
		} 
		else if (PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 1) {
			PlayerPrefs.SetInt (Constants.TOTAL_CASH,PlayerPrefs.GetInt(Constants.TOTAL_CASH,0)+rewardOnChallangeMode);
			sharedContent.gameplayUI.trackCompleteRewardText.GetComponent<Text>().text = rewardOnChallangeMode+"";
		}
		sharedContent.gameplayUI.totalCoinsText.GetComponent<Text> ().text = PlayerPrefs.GetInt (Constants.TOTAL_CASH, 0) + "";
		// In challenge mode the timer counts down, so more time left is better. With no saved best
		// the default of 500 seconds (0 in challenge mode) makes the first finish the record itself,
		// stored as whole seconds.
		if (PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) == 1 ? timerScript.getCurrentTime () > PlayerPrefs.GetInt (Constants.BEST_TIME + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0), 0) : timerScript.getCurrentTime () < PlayerPrefs.GetInt (Constants.BEST_TIME + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0), 500)) {
			// The cast drops fractions, e.g. 87.6 seconds is stored as 87.
			PlayerPrefs.SetInt (Constants.BEST_TIME + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0), (int)timerScript.getCurrentTime ());
			sharedContent.gameplayUI.lvlCmpCurrentText.GetComponent<Text> ().text = timerScript.getFormatedTime (PlayerPrefs.GetInt (Constants.BEST_TIME + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0), 0));
		} else {
			sharedContent.gameplayUI.lvlCmpCurrentText.GetComponent<Text> ().text = timerScript.getFormatedTime (timerScript.getCurrentTime ());
		}
		sharedContent.gameplayUI.lvlCmpBestText.GetComponent<Text> ().text = timerScript.getFormatedTime (PlayerPrefs.GetInt (Constants.BEST_TIME + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + PlayerPrefs.GetInt (Constants.SELECTED_TRACK, 0), 0));
		GVAnalyticsManager.instance.LogEvent ("mode_" + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0) + "_session_" + PlayerPrefs.GetInt (Constants.GAME_SESSION_COUNT + PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0), 1) + "_complete");

		isGameover = true;
		timerScript.stopTimer ();
		timerScript.unsetReverseCounter ();
		RCC.DeRegisterPlayerVehicle ();
		sharedContent.gameplayUI.trackCompletePanel.SetActive (true);
		openRateUsAndAd ();
		if (PlayerPrefs.GetInt (Constants.RATEUS_COUNT, 1) % 2 == 1) {
			GVAdsManager.instance.showChartboostInterstitial (GVAdsManager.GVCBLocation.LevelComplete);
		}
	}

	public void progressVal(float val){
		progressbar.setProgressValue (val);
	}

	public void progressComplete(){
		progressbar.setProgressValue (1.0f);
	}

	public void checkpointCross(float cTime){
		
		// With checkpointTime 50, 42 elapsed seconds shows the smile and 55 shows the angry face.
		if (cTime >= checkPointTime) {
			smileEmojie.SetActive (true);
		} else {
			angryEmojie.SetActive (true);
		}
		// Each checkpoint is timed from the previous crossing.
		checkPointTime = 0;
	}
}
