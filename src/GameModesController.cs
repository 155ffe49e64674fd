/*
 * Mode-choice screen: selectGameMode saves the mode to PlayerPrefs at once and highlights its
 * button, and openVehicalSelections moves on to vehicle selection only after a choice has been
 * made.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModesController : MonoBehaviour {

	public SharedContent sharedContent;
	public Image freeModeImg;
	public Image chellangeModeImg;
	public Sprite freeModeSpriteSelected;
	private Sprite freeModeSpriteNormal;
	public Sprite chellangeModeSpriteSelected;
	private Sprite chellangeModeSpriteNormal;
	private bool isModeSelected = false;
	// Use this for initialization
	void Start () {
		// Caches the unselected sprites so resetModeImgs can restore both buttons before one is
		// highlighted.
		freeModeSpriteNormal = freeModeImg.sprite;
		chellangeModeSpriteNormal = chellangeModeImg.sprite;
	}
	
	public void openMainMenu(){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		sharedContent.mainMenu.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}

	public void selectGameMode(int mode){
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		PlayerPrefs.SetInt(Constants.SELECTED_MODE,mode);
		isModeSelected = true;
		resetModeImgs ();
		// Only 0 and 1 have a highlight; any other value is still saved but leaves both buttons
		// plain.
		switch (mode) {
		case 0:
			freeModeImg.sprite = freeModeSpriteSelected;
			break;
		case 1:
			chellangeModeImg.sprite = chellangeModeSpriteSelected;
			break;
		}
	}

	void resetModeImgs(){
		freeModeImg.sprite = freeModeSpriteNormal;
		chellangeModeImg.sprite = chellangeModeSpriteNormal;
	}

	public void openVehicalSelections(){

		// Nothing here sets isModeSelected back to false, so once a mode is chosen later visits
		// pass straight through.
		if (isModeSelected) {
			sharedContent.vehicalSelection.gameObject.SetActive (true);
			gameObject.SetActive (false);
			GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.GameModeSelected, PlayerPrefs.GetInt (Constants.SELECTED_MODE, 0));
			// Shows the interstitial when one is ready, otherwise asks for one to load.
			if(TappxManagerUnity.instance.isInterstitialReady()){
				TappxManagerUnity.instance.interstitialShow();
			}
			else {
				TappxManagerUnity.instance.loadInterstitial(true);
			}
		}
	}
}
