/*
 * Main menu screen: plays menu music, shows the saved cash, and opens the mode screen or the
 * tutorial panel, playing a click each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

	public SharedContent sharedContent;
	public GameObject tuttorialPanel;

	[Header("For Testing")]public bool clearPlayerPrefs;

	public Text myCashText;


	// Use this for initialization
	void Start () {
		// Testing switch that erases every PlayerPrefs key at start, including cash, best times
		// and the ad counters.
		if (clearPlayerPrefs) {
			PlayerPrefs.DeleteAll ();
		}
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.MMMUSIC);
		zRefresh ();
		// Hands zRefresh to the cash bundle code so it can refresh the cash text;
		// GameManager.homeBtnClick also calls it.
		cashBundlesManager.setRefreshDelegate (zRefresh);
	}

	public void openGameModes(){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		GVAdsManager.instance.showChartboostInterstitial (GVAdsManager.GVCBLocation.PlayBtn);
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.PlayBtn);
		sharedContent.gameModes.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}

	public void openTuttorialPanel(){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.HelpBtn);
		tuttorialPanel.SetActive (true);
	}
	public void closeTuttorialPanel(){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		tuttorialPanel.SetActive (false);
	}

	// Shop stuff:

public void zCashPlusButton () {
		
		cashBundlesManager.showCashBundle ();
	}

	public void zUnlockAllButton (int i) {
		// Forwards only when a cashBundlesManager instance exists.
		if (cashBundlesManager.instance) {
			
			cashBundlesManager.instance.unlockAll_Button (i);
		}
	}

	public void zRefresh () {
		// Shows the cash with a dollar sign, e.g. 150 becomes 150$.
		myCashText.text = PlayerPrefs.GetInt (Constants.TOTAL_CASH, 0)+"$";
	}
}
