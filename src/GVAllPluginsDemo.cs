/*
 * Demo buttons pass straight through to the shared ad and analytics singletons: banners, plain and
 * callback interstitials, a placement-keyed interstitial, one analytics event and a rewarded
 * video. Only the rewarded path changes state; it adds 100 to the saved coin total and updates the
 * label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GVAllPluginsDemo : MonoBehaviour
{
    public Text totalCoins;

    // Use this for initialization
    void Start()
    {
    }

    public void showBanner()
    {
        GVAdsManager.instance.showBanner();
    }

    public void hideBanner()
    {
        GVAdsManager.instance.hideBanner();
    }

    public void destroyBanner()
    {
        GVAdsManager.instance.destroyBanner();
    }

    public void showInterstitial()
    {
        GVAdsManager.instance.ShowInterstitial();
    }

    public void showInterstitialCallback()
    {
        // The callback gets a state string and a tag, and it logs only "show" and "hide". Any
        // other state is ignored.
        GVAdsManager.instance.ShowInterstitial((adState, adTag) =>
        {
            if (adState == "show")
            {
                Debug.Log("Ad-Show");
            }
            if (adState == "hide")
            {
                Debug.Log("Ad-Hide");
            }
        });
    }

    public void showChartboostInterstitial()
    {
        GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.PlayBtn);
    }

    public void showRewardedVideo()
    {
        GVAdsManager.instance.ShowRewardedVideo((state, callback) =>
        {
            if (state == "incentivized_result_complete")
            {
                Debug.Log("You got 100 coins reward");
                // The read defaults to 0, so the first reward on a fresh install shows 100. A
                // stored 250 becomes 350.
                int totalCoinsValue = PlayerPrefs.GetInt("totalcoins", 0);

                totalCoinsValue += 100;

                PlayerPrefs.SetInt("totalcoins", totalCoinsValue);

                totalCoins.text = "Total Coins: " + totalCoinsValue;
            }
        });
    }

    public void logEvent()
    {
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.PlayBtn);
    }
}
