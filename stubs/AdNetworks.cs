// Stand-ins for the Chartboost, AppLovin and Tappx ad SDKs: no ad network is reached; each call
// prints what the SDK would have done.
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		readonly string location;

		CBLocation (string location) { this.location = location; }

		public override string ToString () { return location; }

		public static readonly CBLocation Default = new CBLocation ("Default");
		public static readonly CBLocation Quit = new CBLocation ("Quit");
		public static readonly CBLocation Settings = new CBLocation ("Settings");
		public static readonly CBLocation PlayBtn = new CBLocation ("Play Button");
		public static readonly CBLocation ControlsBtn = new CBLocation ("Controls Button");
		public static readonly CBLocation LevelBtnClick = new CBLocation ("Level Button Click");
		public static readonly CBLocation LevelComplete = new CBLocation ("Level Complete");
		public static readonly CBLocation LevelFail = new CBLocation ("Level Fail");
		public static readonly CBLocation Pause = new CBLocation ("Pause");
	}

	public static class Chartboost {
		public static void showInterstitial (CBLocation location) {
			Debug.Log ("Chartboost: interstitial shown at " + location);
		}
	}
}

public static class AppLovin {
	/// <summary>
	/// The key is ignored and not kept, while the AppLovin SDK stores it for initialization.
	/// </summary>
	public static void SetSdkKey (string sdkKey) { Debug.Log ("AppLovin: sdk key set"); }

	public static void InitializeSdk () { Debug.Log ("AppLovin: initialized"); }
}

public class TappxManagerUnity {
	public static TappxManagerUnity instance = new TappxManagerUnity ();
	bool interstitialLoaded;

	public void loadInterstitial (bool autoShow) {
		Debug.Log ("Tappx: interstitial loaded");
		interstitialLoaded = true;
		if (autoShow) {
			interstitialShow ();
		}
	}

	public bool isInterstitialReady () { return interstitialLoaded; }

	public void interstitialShow () {
		if (interstitialLoaded) {
			interstitialLoaded = false;
			Debug.Log ("Tappx: interstitial shown");
		}
	}
}
