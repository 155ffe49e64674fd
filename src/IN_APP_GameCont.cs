/*
 * Drives the cash shop screen. Start fills each price box from the cash table, and a purchase
 * button raises a blocker over the screen. When a purchase succeeds, the blocker is cleared, a
 * confirmation panel shows, the bundle's cash is credited and the sale is logged; onFail only
 * clears the blocker. Unlocks and restores write the no-ads key and the per-vehicle unlock keys to
 * PlayerPrefs, and the full unlock also removes the banner. A rewarded video credits 100 cash once
 * the ad reports completion.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GVNativeIAP;

public class IN_APP_GameCont : MonoBehaviour
{
    /// <summary>
    /// One purchasable bundle: the cash it credits plus the two labels shown in its box.
    /// </summary>
    [Serializable]
    public struct cashD
    {
        public int gameCashToGive;
        public string gameCashText;
        public string actualCashText;
    }


    public cashD[] listCashes;
    /// <summary>
    /// Matched by index with listCashes. setLIST walks the boxes, so the table needs at least as
    /// many entries as there are boxes.
    /// </summary>
    public Transform[] pCashesBoxes;

    //panel div
    public GameObject panelMain;
    public GameObject panelConfirmation;
    public GameObject blackOut;

    //panel div stuff
    public Text confirmCash;
    public GVIAPButton[] IAP_unlockButtons;



    public const string noAdsString = "NoAds_556677";
    /// <summary>
    /// Child indices inside each box where the in-game cash label and the real price label sit.
    /// </summary>
    public int indexGameCashText = 1, indexActualCashText = 2;


    public string noAds_ID_IAP = "no_Ads";
    public string ID_IAP_allVehicles = "no_Ads";

    void OnEnable()
    {
    }

    public void plus_button()
    {
        string e1 = ("cash_button_plus_iap");
        print(e1);
        GVAnalyticsManager.instance.LogEvent(e1);
    }


    private void Awake()
    {
    }

    void setLIST()
    {
        for (int i = 0; i < pCashesBoxes.Length; i++)
        {
            pCashesBoxes[i].GetChild(indexGameCashText).GetComponent<Text>().text = listCashes[i].gameCashText;
            pCashesBoxes[i].GetChild(indexActualCashText).GetComponent<Text>().text = listCashes[i].actualCashText;
        }
    }

    void Start()
    {
        setLIST();
    }

    public void ButtonCashIAP(int val)
    {
        // The button index is 0-based and the logged name is 1-based: index 0 logs
        // "cashBox_1_IAPs_button".
        GVAnalyticsManager.instance.LogEvent("cashBox_" + (val + 1) + "_IAPs_button");
        blackOut.SetActive(true);
    }

    public void onFail()
    {
        blackOut.SetActive(false);
    }

    public void giveReward_ofIAP(int v)
    {
        blackOut.SetActive(false);
        panelConfirmation.SetActive(true);
        // v indexes listCashes and has to match the bundle the store reported. Analytics gets v +
        // 1.
        confirmCash.text = listCashes[v].gameCashText + " CASH !";
        cashBundlesManager.addCash(listCashes[v].gameCashToGive);
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.InAppPurchased, (v + 1));
        allRefreshes();
    }

    public void giveReward_UNLOCK_ALL_ofIAP()
    {
        blackOut.SetActive(false);
        panelConfirmation.SetActive(true);
        confirmCash.text = " ALL THE LOCKED GAME CONTENT !";
        unlockAllThings();
        GVAnalyticsManager.instance.LogEvent("unlock_all_IAP");
    }

    public void giveReward_UNLOCK_ALL_Vehicles(int i)
    {
        blackOut.SetActive(false);
        panelConfirmation.SetActive(true);
        confirmCash.text = " ALL THE VEHICLES !";
        // Unlocks ten vehicle slots, 0 to 9, by appending each index to the shared unlock key.
        for (int i2 = 0; i2 < 10; i2++)
        {
            PlayerPrefs.SetInt(Constants.UNLOCKED_VEHICAL + i2, 1);
        }
        GVAnalyticsManager.instance.LogEvent("unlock_all_IAP");
    }

    public void unlockAllThings()
    {
        PlayerPrefs.SetInt("GVNoAds_inapp", 10);
        GVAdsManager.instance.destroyBanner();
        for (int i2 = 0; i2 < 10; i2++)
        {
            PlayerPrefs.SetInt(Constants.UNLOCKED_VEHICAL + i2, 1);
        }
    }

    public void unlockAllButton4()
    {
        IAP_unlockButtons[0].purchaseProduct();


    }

    public void unlockAllButton_vehicles()
    {
        IAP_unlockButtons[1].purchaseProduct();
    }

    public void watchVideo()
    {
        // Returns early when no rewarded ad is ready, so nothing is logged or rewarded.
        if (!GVAdsManager.instance.isRewardedAvailable())
            return;


        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.WatchVideoEarnCoins);
        GVAdsManager.instance.ShowRewardedVideo((network, callback) =>
        {
            if (network == "incentivized_result_complete")
                giveReward_ofVideo();
        });



    }

    public void giveReward_ofVideo()
    {
        cashBundlesManager.addCash(100);
        allRefreshes();

    }

    void allRefreshes()
    {

    }

    public void zClixk_noAds()
    {
        GVAnalyticsManager.instance.LogEvent("noAds_IAPs_button");
    }

    public void zClixk_restore()
    {
        GVAnalyticsManager.instance.LogEvent("restore_IAPs_button");
    }





    public void IAP_restoreButton_success(IAPRestoreIDs obj)
    {


        // Each restored id is compared with both configured ids on its own. A match on the no-ads
        // id runs the full unlock, which also unlocks every vehicle.
        for (int i = 0; i < obj.productIds.Length; i++)
        {

            if (obj.productIds[i] == noAds_ID_IAP)
            {
                IAP_noAds_success();

            }

            if (obj.productIds[i] == ID_IAP_allVehicles)
            {
                for (int i2 = 0; i2 < 10; i2++)
                {
                    PlayerPrefs.SetInt(Constants.UNLOCKED_VEHICAL + i2, 1);
                }
            }
        }

    }

    public void IAP_noAds_success()
    {
        unlockAllThings();
    }
}
