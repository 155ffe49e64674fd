/*
 * A vehicle counts as unlocked when its price is zero or when PlayerPrefs holds 1 under
 * UNLOCKED_VEHICAL plus its index. Each time the picker is shown, OnEnable matches every lock
 * image to that state. buyVehical spends coins through cashBundlesManager and writes the key, and
 * selectVehical saves SELECTED_VEHICAL only for unlocked vehicles.
 */
using UnityEngine;

[System.Serializable]
public class VehicalInfo{
	public float maxSteeringAngle;
	public float clutchInertia;
	public float maxSpeed;
	/// <summary>
	/// Zero means unlocked from the start.
	/// </summary>
	public int price;
	public GameObject lockImg;
}

/// <summary>
/// Vehicle picker: selects an unlocked vehicle, buys a locked one with coins, or opens the cash
/// shop when the coins are short.
/// </summary>
public class VehicalSelectionController : MonoBehaviour {

	public SharedContent sharedContent;
	public VehicalInfo[] vehicals;

	void OnEnable () {
		for (int i = 0; i < vehicals.Length; i++) {
			vehicals [i].lockImg.SetActive (!isUnlocked (i));
		}
	}

	bool isUnlocked (int index) {
		// The index is appended to the key, so vehicle 1 is read under UNLOCKED_VEHICAL + "1".
		return vehicals [index].price == 0 || PlayerPrefs.GetInt (Constants.UNLOCKED_VEHICAL + index, 0) == 1;
	}

	public void selectVehical (int index) {
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		// A locked index plays the click and changes nothing.
		if (isUnlocked (index)) {
			PlayerPrefs.SetInt (Constants.SELECTED_VEHICAL, index);
			GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.VehicleSelect, index);
		}
	}

	public void buyVehical (int index) {
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		if (isUnlocked (index)) {
			return;
		}
		// With a price of 100 and 150 coins, the vehicle unlocks and 50 coins remain; with 80
		// coins nothing is spent and the cash shop opens instead.
		if (cashBundlesManager.getCash () >= vehicals [index].price) {
			cashBundlesManager.setCash (cashBundlesManager.getCash () - vehicals [index].price);
			PlayerPrefs.SetInt (Constants.UNLOCKED_VEHICAL + index, 1);
			vehicals [index].lockImg.SetActive (false);
			GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.VehiclePurchased, index);
		} else {
			cashBundlesManager.showCashBundle ();
		}
	}

	public void openTrackSelection () {
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		sharedContent.trackSelection.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}

	public void openGameModes () {
		GTSoundManager.instance_.PlayMusic (GTSoundManager.SoundName.NORMALCLICK);
		sharedContent.gameModes.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}
}
