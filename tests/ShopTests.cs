/*
 * Exercises the cash shop, in-app purchases, restore, rewarded videos, the reward claim and the
 * purchase demo scene. A product id counts as paid only after the test adds it to
 * BillingService.paid; an unpaid one leaves only a "not paid" log line. Ads go through
 * GVAdsManager.instance, which one test swaps out and puts back. Results are read from coins,
 * on-screen text, PlayerPrefs and the log.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest {

	[Fact]
	public void theShopListsBundlesAndGoesToTheStoreAndItsVideoGivesCoins () {
		tap ("MainMenu zCashPlusButton");
		Assert.Equal ("500", text ("BundleCash0"));
		Assert.Equal ("$4.99", text ("BundlePrice2"));
		tap ("Bundle1 Press");
		Assert.Contains ("Flurry: cashBox_2_IAPs_button", log);
		// An unpaid bundle logs both the attempt and the refusal, and the Wait overlay is hidden
		// again afterwards.
		Assert.Contains ("Store: cash_bundle_1 not paid", log);
		Assert.False (visible ("Wait"));
		tap ("NoAds Press");
		Assert.Contains ("Store: no_ads not paid", log);
		tap ("MainMenu zUnlockAllButton 0");
		tap ("MainMenu zUnlockAllButton 1");
		Assert.Contains ("Store: unlock_all not paid", log);
		Assert.Contains ("Store: all_vehicles not paid", log);
		// After four refused purchases nothing was granted: no coins, and vehicle 1 still has no
		// unlock key.
		Assert.Equal (0, coins);
		Assert.False (PlayerPrefs.HasKey (Constants.UNLOCKED_VEHICAL + 1));
		PlayerPrefs.SetInt (Constants.TOTAL_CASH, 50);
		tap ("CashShop watchVideo");
		// The video adds 100: the 50 set just before plus 100 gives 150, and the Cash label
		// matches.
		Assert.Equal (150, coins);
		Assert.Equal ("150$", text ("Cash"));
	}

	[Fact]
	public void paidPurchasesGiveTheirCoinsOrUnlocksWithTheConfirmation () {
		BillingService.paid.Add ("cash_bundle_2");
		BillingService.paid.Add ("all_vehicles");
		tap ("MainMenu zCashPlusButton");
		tap ("Bundle2 Press");
		Assert.True (visible ("Confirmation"));
		Assert.Equal ("5000 CASH !", text ("ConfirmCash"));
		Assert.Equal (5000, coins);
		Assert.Equal ("5000$", text ("Cash"));
		// The button is Bundle2 and the product is cash_bundle_2, but the analytics event numbers
		// the bundle 3.
		Assert.Contains ("Flurry: iap-bundle-3-purchased", log);
		tap ("MainMenu zUnlockAllButton 1");
		Assert.Equal (" ALL THE VEHICLES !", text ("ConfirmCash"));
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.UNLOCKED_VEHICAL + 1));
		// Buying all vehicles also stores 0 under the no-ads key, and restore below does the same.
		Assert.Equal (0, PlayerPrefs.GetInt (GVAdsManager.noAdsString));
	}

	[Fact]
	public void noAdsBoughtStopsTheInterstitialsAndTheBanner () {
		BillingService.paid.Add ("no_ads");
		tap ("MainMenu zCashPlusButton");
		tap ("NoAds Press");
		Assert.Contains ("MoPub: banner banner_unit destroyed", log);
		// Clearing the log means the checks below see only what happens after the no-ads purchase.
		clearLog ();
		tap ("MainMenu openSettings");
		tap ("MainMenu openGameModes");
		GVAdsManager.instance.showBanner ();
		Assert.DoesNotContain ("interstitial", log);
		Assert.DoesNotContain ("banner", log);
	}

	[Fact]
	public void restoreUnlocksWhatIsOwned () {
		tap ("MainMenu zCashPlusButton");
		tap ("Restore Press");
		Assert.False (PlayerPrefs.HasKey (Constants.UNLOCKED_VEHICAL + 1));
		BillingService.paid.Add ("all_vehicles");
		tap ("Restore Press");
		Assert.Equal (1, PlayerPrefs.GetInt (Constants.UNLOCKED_VEHICAL + 1));
		Assert.Equal (0, PlayerPrefs.GetInt (GVAdsManager.noAdsString));
	}

	[Fact]
	public void aVideoBeforeTheAdsSdkIsReadyGivesNothing () {
		GVAdsManager ready = GVAdsManager.instance;
		// A newly constructed GVAdsManager replaces the ready one; the finally block puts the
		// ready one back so later tests still have it.
		GVAdsManager.instance = new GVAdsManager ();
		try {
			tap ("MainMenu zCashPlusButton");
			tap ("CashShop watchVideo");
			Assert.Equal (0, coins);
			Assert.DoesNotContain ("rewarded video", log);
		} finally {
			GVAdsManager.instance = ready;
		}
	}

	[Fact]
	public void theClaimGivesCoinsOnceAndEveryThirdVideoAThousand () {
		tap ("MainMenu zCashPlusButton");
		// The first claim adds 100 and relabels the button CLAIMED; tapping ClaimBtn and claiming
		// again then leave coins at 100.
		tap ("Rewards functionVideo 0");
		Assert.Equal (100, coins);
		Assert.Equal ("CLAIMED", text ("ClaimBtn"));
		tap ("ClaimBtn Press");
		tap ("Rewards functionVideo 0");
		Assert.Equal (100, coins);
		tap ("VideosBtn Press");
		tap ("VideosBtn Press");
		// The label counts down the videos still needed; the third press pays 1000 (100 + 1000 =
		// 1100) and resets the label to 3.
		Assert.Equal ("WATCH 1 VIDEOS", text ("VideosBtn"));
		Assert.Equal (100, coins);
		tap ("VideosBtn Press");
		Assert.Equal (1100, coins);
		Assert.Equal ("WATCH 3 VIDEOS", text ("VideosBtn"));
		Assert.Equal ("1100$", text ("Cash"));
	}

	[Fact]
	public void thePurchaseDemoShowsEachAnswer () {
		reload ("Demo");
		tap ("BuyBtn purchaseProduct");
		Assert.Equal ("Fail To Purchase Item", text ("Response"));
		BillingService.paid.Add ("demo_item");
		tap ("BuyBtn purchaseProduct");
		Assert.Equal ("Item Purchase Successfully", text ("Response"));
		tap ("BuyBtn restorePurchases");
		// Restore reports its status, count and product ids as one line of text.
		Assert.Equal ("status: 1 count: 1 productIds:  [0] demo_item : ", text ("Response"));
	}
}
