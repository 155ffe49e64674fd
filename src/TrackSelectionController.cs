using UnityEngine;

/// <summary>
/// Track picker: the chosen track is saved and the run starts on it.
/// </summary>
public class TrackSelectionController : MonoBehaviour {

	public SharedContent sharedContent;

	public void selectTrack (int index) {
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		PlayerPrefs.SetInt (Constants.SELECTED_TRACK, index);
		sharedContent.gameManager.startGame ();
	}

	public void openVehicalSelection () {
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		sharedContent.vehicalSelection.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}
}
