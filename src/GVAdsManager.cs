/*
 * Runs one ad manager that persists across scenes. Start initializes the MoPub SDK, and its
 * initialized event starts adRequest_wait, which loads plugins for every configured unit, marks
 * them available and creates a banner unless ads were bought off. An interstitial or rewarded show
 * call requests every unit for its type and sets a flag, and the first load event while that flag
 * is set shows that unit. Callbacks stored by show calls are invoked from the shown, dismissed,
 * reward and closed events, which also pause audio and then restore its earlier state. Chartboost
 * interstitials are shown directly at a mapped location.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;

public class GVAdsManager : MonoBehaviour
{
	public enum AdMobBannerPosition
	{
		BottomCenter,
		BottomLeft,
		BottomRight,
		TopCenter,
		TopLeft,
		TopRight,
		Centered
	}

	public enum GVCBLocation
	{
		Quit,
		Settings,
		PlayBtn,
		Controls,
		LevelBtnClick,
		LevelComplete,
		LevelFail,
		Pause
	}

	/// <summary>
	/// Other classes reach the manager through this field; Awake overwrites it with the first scene
	/// instance.
	/// </summary>
	public static GVAdsManager instance = new GVAdsManager();
	
	/// <summary>
	/// Set in the Inspector; the first banner unit also serves as the id passed to SDK
	/// initialization.
	/// </summary>
	[Header("Mopub Ids")] 
	public string[] _bannerAdUnits;
	public string[] _interstitialAdUnits;
	public string[] _rewardedVideoAdUnits;

	[Header("Banner Settings")] 
	public AdMobBannerPosition bannerPosition;
	
	/// <summary>
	/// Static, so it outlives scene reloads: true after the first Awake, making later copies
	/// destroy themselves, and read by checkAndLogError to gate show calls.
	/// </summary>
	private static bool isFromAwake;

	private bool isBannerCreated;
	/// <summary>
	/// Nothing in this class sets it to anything but 0, so the first banner unit is the one
	/// created, shown, hidden and destroyed.
	/// </summary>
	private int bannerIdIndex = 0;
	/// <summary>
	/// Only the automatic banner in adRequest_wait checks this; showBanner does not.
	/// </summary>
	public bool showBannerAd = true;

	public delegate void OnRewardedComplete(string adState, string adTag);

	public delegate void InterstitialCallBack(string adState, string adTag);

	//callback function when ads is completed (specific to rewarded ad)
	public static OnRewardedComplete onrewardedComplete;
	
	/// <summary>
	/// Replaced on each ShowRewardedVideo call and kept afterwards, so shown, reward and closed
	/// events go to the most recent caller.
	/// </summary>
	private OnRewardedComplete tmpOnRewardedComplete;

	/// <summary>
	/// Set by ShowInterstitial; the overload without a callback sets it to null.
	/// </summary>
	private InterstitialCallBack tmpOnInterstitialCallBack;
	public static event InterstitialCallBack onInterstitialCallback;

	//audio's pause state before an ad paused it, given back when the ad ends
	private bool wasAudioPaused;

	//set by a show request: only the first of its ad units to load is shown
	private bool interstitialRequested;
	private bool rewardedRequested;

	/// <summary>
	/// Keyed by ad unit id and filled with true in adRequest_wait; until then both are empty.
	/// </summary>
	private Dictionary<string, bool> rewardedVideoAvailableInfo = new Dictionary<string, bool>();
	private Dictionary<string, bool> interstitialAdAvailableInfo = new Dictionary<string, bool>();

	public const string noAdsString = "GVNoAds_inapp";

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads; any later copy, such as
	/// one in a reloaded scene, is destroyed. The flag is set after the branch so the first call
	/// still sees false.
	/// </summary>
	private void Awake()
	{
		if (!isFromAwake)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}

		//remove duplicates of this instance
		isFromAwake = true;
	}

	/// <summary>
	/// Plugin loading is not done here; it waits for OnSdkInitializedEvent.
	/// </summary>
	void Start()
	{
		string initId = "xxxxxxx";
		if (_bannerAdUnits.Length > 0)
		{
			initId = _bannerAdUnits[0];
		}

		MoPubBase.AdvancedBidder[] ab = new MoPubBase.AdvancedBidder[0];
		MoPubBase.MediationSetting[] ms = new MoPubBase.MediationSetting[0];
		MoPubBase.RewardedNetwork[] rn = new MoPubBase.RewardedNetwork[0];
		MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
		{
			AdUnitId = initId,
			AdvancedBidders = ab,
			NetworksToInit = rn,
			MediationSettings = ms
		});
		
		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();
	}

	/// <summary>
	/// Each unit is marked available as soon as its plugins are requested, not when an ad loads.
	/// The second one-second wait comes before the banner is created.
	/// </summary>
	IEnumerator adRequest_wait()
	{
		yield return new WaitForSeconds(1);
		//Load mopub ads
		MoPubAndroid.LoadBannerPluginsForAdUnits(_bannerAdUnits);
		MoPubAndroid.LoadInterstitialPluginsForAdUnits(_interstitialAdUnits);
		MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_rewardedVideoAdUnits);
		foreach (string id in _interstitialAdUnits) interstitialAdAvailableInfo[id] = true;
		foreach (string id in _rewardedVideoAdUnits) rewardedVideoAvailableInfo[id] = true;

		yield return new WaitForSeconds(1);
		if (checkInappNoAds() && showBannerAd && _bannerAdUnits.Length > 0)
		{
			createBanner();
		}
	}


	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so ads show until a nonzero value is stored
	/// under noAdsString.
	/// </summary>
	private bool checkInappNoAds()
	{
		if (PlayerPrefs.GetInt(noAdsString) == 0)
		{
			//showAds
			return true;
		}
		else
		{
			//noAds
			return false;
		}
	}

	/// <summary>
	/// OnDisable removes exactly this set, so a disabled manager receives no SDK events.
	/// </summary>
	void OnEnable()
	{
		MoPubManager.OnSdkInitializedEvent += OnSdkInitializedEvent;
		
		MoPubManager.OnAdLoadedEvent += OnAdLoadedEvent;
		MoPubManager.OnAdFailedEvent += OnAdFailedEvent;
		
		MoPubManager.OnInterstitialShownEvent += OnInterstitialShownEvent;
		MoPubManager.OnInterstitialDismissedEvent += OnInterstitialDismissedEvent;
		MoPubManager.OnInterstitialLoadedEvent += OnInterstitialLoadedEvent;
		MoPubManager.OnInterstitialFailedEvent += OnInterstitialFailedEvent;
		
		MoPubManager.OnRewardedVideoShownEvent += OnRewardedVideoShownEvent;
		MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
		MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;
		MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
		MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
	}
	
	void OnDisable()
	{
		MoPubManager.OnSdkInitializedEvent -= OnSdkInitializedEvent;
		
		MoPubManager.OnAdLoadedEvent -= OnAdLoadedEvent;
		MoPubManager.OnAdFailedEvent -= OnAdFailedEvent;
		
		MoPubManager.OnInterstitialShownEvent -= OnInterstitialShownEvent;
		MoPubManager.OnInterstitialDismissedEvent -= OnInterstitialDismissedEvent;
		MoPubManager.OnInterstitialLoadedEvent -= OnInterstitialLoadedEvent;
		MoPubManager.OnInterstitialFailedEvent -= OnInterstitialFailedEvent;
		
		MoPubManager.OnRewardedVideoShownEvent -= OnRewardedVideoShownEvent;
		MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReceivedRewardEvent;
		MoPubManager.OnRewardedVideoClosedEvent -= OnRewardedVideoClosedEvent;
		MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoadedEvent;
		MoPubManager.OnRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
	}


	/// <summary>
	/// Logs an error when no manager has run Awake yet; every show and availability call goes
	/// through this check.
	/// </summary>
	private bool checkAndLogError()
	{
		if (!isFromAwake)
			Debug.LogError("LOAD SPLASH SCREEN ADMANAGER NOT WORKING...");
		return isFromAwake;
	}

	#region BANNERS

	/// <summary>
	/// Does not set isBannerCreated; that happens when OnAdLoadedEvent reports the load.
	/// </summary>
	void createBanner()
	{
		switch (bannerPosition)
		{
			case AdMobBannerPosition.TopLeft:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.TopLeft);
				break;
			case AdMobBannerPosition.TopCenter:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.TopCenter);
				break;
			case AdMobBannerPosition.TopRight:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.TopRight);
				break;
			case AdMobBannerPosition.BottomLeft:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.BottomLeft);
				break;
			case AdMobBannerPosition.BottomCenter:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.BottomCenter);
				break;
			case AdMobBannerPosition.BottomRight:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.BottomRight);
				break;
			case AdMobBannerPosition.Centered:
				MoPubAndroid.CreateBanner(_bannerAdUnits[bannerIdIndex], MoPubBase.AdPosition.Centered);
				break;
		}
	}

	/// <summary>
	/// Shows the banner.
	/// </summary>
	public void showBanner()
	{
		if (checkInappNoAds())
		{
			// Until a load is reported, this calls createBanner again rather than showing.
			if (isBannerCreated)
			{
				MoPubAndroid.ShowBanner(_bannerAdUnits[bannerIdIndex], true);
			}
			else
			{
				createBanner();
			}
		}
	}

	/// <summary>
	/// Hides the banner.
	/// </summary>
	public void hideBanner()
	{
		// Not gated by the no-ads setting; expects at least one banner unit, or indexing fails.
		MoPubAndroid.ShowBanner(_bannerAdUnits[bannerIdIndex], false);
	}

	/// <summary>
	/// Destroys the banner.
	/// </summary>
	public void destroyBanner()
	{
		MoPubAndroid.DestroyBanner(_bannerAdUnits[bannerIdIndex]);
		// Clearing the flag makes the next showBanner create a fresh banner.
		bannerIdIndex = 0;
		isBannerCreated = false;
	}

	#endregion

	#region INTERSTITIAL

	/// <summary>
	/// Instance for showing interstitial ads.
	/// </summary>
	public void ShowInterstitial()
	{
		if (checkInappNoAds() && checkAndLogError())
		{
			// Clearing the callback keeps this ad's events from reaching a callback given to an
			// earlier call.
			tmpOnInterstitialCallBack = null;
			interstitialRequested = true;
				// Every unit is requested; OnInterstitialLoadedEvent shows only the first one to
				// load. The availability dictionaries are not consulted.
				for (int i = 0; i < _interstitialAdUnits.Length; i++)
				{
					MoPubAndroid.RequestInterstitialAd(_interstitialAdUnits[i], string.Empty, string.Empty);
				}
		}
	}

	/// <summary>
	/// Instance for showing interstitial ads with callback.
	/// </summary>
	/// <param name="onInterstitialCallback">On interstitial callback.</param>
	public void ShowInterstitial(InterstitialCallBack onInterstitialCallback)
	{
		if (checkInappNoAds() && checkAndLogError())
		{
			tmpOnInterstitialCallBack = onInterstitialCallback;
			interstitialRequested = true;
				for (int i = 0; i < _interstitialAdUnits.Length; i++)
				{
					MoPubAndroid.RequestInterstitialAd(_interstitialAdUnits[i], string.Empty, string.Empty);
				}
		}
	}


	#endregion

	#region CHARTBOOST

	public void showChartboostInterstitial(GVCBLocation gvCBLocation)
	{
		// Shown right away at the mapped location, with no callback.
		if (checkInappNoAds() && checkAndLogError())
		{
			Chartboost.showInterstitial(getCBLocationFromGVLocation(gvCBLocation));
		}
	}

	/// <summary>
	/// Names match one to one except Controls, which maps to ControlsBtn; any other value falls
	/// back to Default.
	/// </summary>
	private CBLocation getCBLocationFromGVLocation(GVCBLocation gvCBLocation)
	{
		switch (gvCBLocation)
		{
			case GVCBLocation.Quit:
				return CBLocation.Quit;
			case GVCBLocation.Settings:
				return CBLocation.Settings;
			case GVCBLocation.PlayBtn:
				return CBLocation.PlayBtn;
			case GVCBLocation.Controls:
				return CBLocation.ControlsBtn;
			case GVCBLocation.LevelBtnClick:
				return CBLocation.LevelBtnClick;
			case GVCBLocation.LevelComplete:
				return CBLocation.LevelComplete;
			case GVCBLocation.LevelFail:
				return CBLocation.LevelFail;
			case GVCBLocation.Pause:
				return CBLocation.Pause;
		}
		return CBLocation.Default;
	}

	#endregion

	#region REWARDED VIDEO

	/// <summary>
	/// Shows the rewarded video.
	/// </summary>
	/// <param name="rewardedcallback">Rewardedcallback.</param>
	public void ShowRewardedVideo(OnRewardedComplete rewardedcallback)
	{
		// Unlike interstitials, this skips checkInappNoAds, so rewarded videos still run after ads
		// are turned off.
		if (checkAndLogError())
		{
			tmpOnRewardedComplete = rewardedcallback;
			rewardedRequested = true;
				for (int i = 0; i < _rewardedVideoAdUnits.Length; i++)
				{
					MoPubAndroid.RequestRewardedVideo(_rewardedVideoAdUnits[i], null, null, null);
				}
		}
	}


	public bool isRewardedAvailable()
	{
		if (checkAndLogError())
		{
			return anyAdAvailable(rewardedVideoAvailableInfo, _rewardedVideoAdUnits);
		}
		return false;
	}

	public bool isInterstitialAvailable()
	{
		if (checkAndLogError())
		{
			return anyAdAvailable(interstitialAdAvailableInfo, _interstitialAdUnits);
		}
		return false;
	}

	/// <summary>
	/// Check whether Mopub has ad available already or not
	/// </summary>
	private bool anyAdAvailable(Dictionary<string, bool> tmpList, string[] ids)
	{
		// The Count check returns false before adRequest_wait has filled the dictionary; after
		// that, each id is looked up directly. Example: units {A, B} with A false and B true
		// returns true at B.
		if (tmpList.Count > 0)
		{
			for (int i = 0; i < ids.Length; i++)
			{
				if (tmpList[ids[i]])
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the index of the first available unit in ids, or -1 when none is available or the
	/// dictionary is empty.
	/// </summary>
	private int getAvailableAdUnitId(Dictionary<string, bool> tmpList, string[] ids)
	{
		if (tmpList.Count > 0)
		{
			for (int i = 0; i < ids.Length; i++)
			{
				if (tmpList[ids[i]])
				{
					return i;
				}
			}
		}
		return -1;
	}

	#endregion

	#region MAIN AD REQUEST EVENTS

	public void OnSdkInitializedEvent(string adUnitId)
	{
		StartCoroutine(adRequest_wait());
	}
	
	public void OnAdLoadedEvent(string adUnitId, float height)
	{
		// Set on any loaded ad event, so showBanner shows the existing banner instead of creating
		// a new one.
		isBannerCreated = true;
	}

	public void OnAdFailedEvent(string adUnitId, string error)
	{
	}

	#endregion

	#region INTERSTITIAL LISTENERS

	public void OnInterstitialShownEvent(string adUnitId)
	{
		// Saving the prior state lets dismissal restore it instead of unpausing audio the game had
		// paused itself.
		wasAudioPaused = AudioListener.pause;
		AudioListener.pause = true;
		if (tmpOnInterstitialCallBack != null)
		{
			tmpOnInterstitialCallBack.Invoke("show", "GV_mopub_interstitialshown");
		}
	}
	
	public void OnInterstitialDismissedEvent(string adUnitId)
	{
		AudioListener.pause = wasAudioPaused;
		if (tmpOnInterstitialCallBack != null)
		{
			tmpOnInterstitialCallBack.Invoke("hide", "GV_mopub_interstitialdismissed");
		}
	}

	public void OnInterstitialLoadedEvent(string adUnitId)
	{
		// Clearing the flag first means only the first unit to load is shown. Example: request A
		// and B, B loads first, so B is shown and A's later load is left unshown.
		if (interstitialRequested)
		{
			interstitialRequested = false;
			MoPubAndroid.ShowInterstitialAd(adUnitId);
		}
	}
	
	public void OnInterstitialFailedEvent(string adUnitId, string error)
	{
	}

	#endregion

	#region REWARDED VIDEO LISTENERS

	public void OnRewardedVideoShownEvent(string adUnitId)
	{
		wasAudioPaused = AudioListener.pause;
		AudioListener.pause = true;
		if (tmpOnRewardedComplete != null)
		{
			tmpOnRewardedComplete.Invoke("incentivized_video_shown", "GV_mopub_rewardedshown");
		}
	}

	public void OnRewardedVideoReceivedRewardEvent(string arg1, string arg2, float arg3)
	{
		// Audio is restored here as well as on close. Callers tell the reward apart by the adState
		// "incentivized_result_complete".
		AudioListener.pause = wasAudioPaused;
		if (tmpOnRewardedComplete != null)
		{
			tmpOnRewardedComplete.Invoke("incentivized_result_complete", "GV_mopub_rewardedReceiveReward");
		}
	}

	public void OnRewardedVideoClosedEvent(string adUnitId)
	{
		AudioListener.pause = wasAudioPaused;
		if (tmpOnRewardedComplete != null)
		{
			tmpOnRewardedComplete.Invoke("incentivized_video_close", "GV_mopub_rewardedclose");
		}
	}
	
	public void OnRewardedVideoLoadedEvent(string adUnitId)
	{
		// Same first-to-load rule as interstitials: the flag is cleared before showing, so later
		// loads are ignored.
		if (rewardedRequested)
		{
			rewardedRequested = false;
			MoPubAndroid.ShowRewardedVideo(adUnitId);
		}
	}

	public void OnRewardedVideoFailedEvent(string adUnitId, string error)
	{
	}

	#endregion
}
