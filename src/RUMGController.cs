using UnityEngine;

/// <summary>
/// The in-game rate-us panel: yes opens the store page, no closes it.
/// </summary>
public class RUMGController : MonoBehaviour {

	public GameObject rateUsPannel;

	public void openRateUsPannel () {
		rateUsPannel.SetActive (true);
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.RateUsInGame);
	}

	public void rateUsYes () {
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.RateUsYes);
		GVNativeRateUs.openNativeRateUs ();
		rateUsPannel.SetActive (false);
	}

	public void rateUsNo () {
		GVAnalyticsManager.instance.LogEvent (GVAnalyticsManager.GVAnalyticsEvent.RateUsNo);
		rateUsPannel.SetActive (false);
	}
}
