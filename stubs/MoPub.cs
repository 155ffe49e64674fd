// Stand-in for the MoPub ads SDK (MoPubBase, MoPubAndroid, MoPubManager): no ad network is
// reached. It answers through MoPubManager's events in the order the SDK does and prints what it
// did; an ad unit serves ads once its plugins are loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubBase {
	public enum AdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

	public class AdvancedBidder { }

	public class MediationSetting { }

	public class RewardedNetwork { }

	public class SdkConfiguration {
		public string AdUnitId;
		public AdvancedBidder[] AdvancedBidders;
		public RewardedNetwork[] NetworksToInit;
		public MediationSetting[] MediationSettings;
	}
}

public class MoPubAndroid : MoPubBase {
	static readonly HashSet<string> loadedUnits = new HashSet<string> ();

	public static void InitializeSdk (SdkConfiguration config) {
		Debug.Log ("MoPub: initialized with " + config.AdUnitId);
		// Fires within the call, whereas the MoPub SDK reports initialization later and
		// asynchronously.
		MoPubManager.OnSdkInitializedEvent?.Invoke (config.AdUnitId);
	}

	public static void LoadBannerPluginsForAdUnits (string[] adUnitIds) { loadPlugins (adUnitIds); }

	public static void LoadInterstitialPluginsForAdUnits (string[] adUnitIds) { loadPlugins (adUnitIds); }

	public static void LoadRewardedVideoPluginsForAdUnits (string[] adUnitIds) { loadPlugins (adUnitIds); }

	static void loadPlugins (string[] adUnitIds) {
		loadedUnits.UnionWith (adUnitIds);
		Debug.Log ("MoPub: plugins loaded for " + string.Join (", ", adUnitIds));
	}

	public static void CreateBanner (string adUnitId, AdPosition position) {
		Debug.Log ("MoPub: banner " + adUnitId + " created at " + position);
		// Reports the banner as loaded at once with a fixed height of 50, whereas the SDK reports
		// it only after the network fills it.
		MoPubManager.OnAdLoadedEvent?.Invoke (adUnitId, 50);
	}

	public static void ShowBanner (string adUnitId, bool shouldShow) {
		Debug.Log ("MoPub: banner " + adUnitId + (shouldShow ? " shown" : " hidden"));
	}

	public static void DestroyBanner (string adUnitId) {
		Debug.Log ("MoPub: banner " + adUnitId + " destroyed");
	}

	public static void RequestInterstitialAd (string adUnitId, string keywords, string userDataKeywords) {
		if (loadedUnits.Contains (adUnitId)) {
			MoPubManager.OnInterstitialLoadedEvent?.Invoke (adUnitId);
		} else {
			MoPubManager.OnInterstitialFailedEvent?.Invoke (adUnitId, "NO_FILL");
		}
	}

	public static void ShowInterstitialAd (string adUnitId) {
		Debug.Log ("MoPub: interstitial " + adUnitId + " shown");
		MoPubManager.OnInterstitialShownEvent?.Invoke (adUnitId);
		MoPubManager.OnInterstitialDismissedEvent?.Invoke (adUnitId);
	}

	public static void RequestRewardedVideo (string adUnitId, object mediationSettings, string keywords, string userDataKeywords) {
		if (loadedUnits.Contains (adUnitId)) {
			MoPubManager.OnRewardedVideoLoadedEvent?.Invoke (adUnitId);
		} else {
			MoPubManager.OnRewardedVideoFailedEvent?.Invoke (adUnitId, "NO_FILL");
		}
	}

	public static void ShowRewardedVideo (string adUnitId) {
		Debug.Log ("MoPub: rewarded video " + adUnitId + " shown");
		MoPubManager.OnRewardedVideoShownEvent?.Invoke (adUnitId);
		// Grants the reward on every show, with a fixed label and amount, whereas the MoPub SDK
		// grants it only when the network reports that the video was completed.
		MoPubManager.OnRewardedVideoReceivedRewardEvent?.Invoke (adUnitId, "coins", 1);
		MoPubManager.OnRewardedVideoClosedEvent?.Invoke (adUnitId);
	}
}

public static class MoPubManager {
	public static Action<string> OnSdkInitializedEvent;
	public static Action<string, float> OnAdLoadedEvent;
	public static Action<string, string> OnAdFailedEvent;
	public static Action<string> OnInterstitialShownEvent;
	public static Action<string> OnInterstitialDismissedEvent;
	public static Action<string> OnInterstitialLoadedEvent;
	public static Action<string, string> OnInterstitialFailedEvent;
	public static Action<string> OnRewardedVideoShownEvent;
	public static Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
	public static Action<string> OnRewardedVideoClosedEvent;
	public static Action<string> OnRewardedVideoLoadedEvent;
	public static Action<string, string> OnRewardedVideoFailedEvent;
}
