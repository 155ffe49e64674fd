/*
 * purchaseProduct asks BillingService to buy productId and fires onPurchaseSuccess or
 * onPurchaseFail according to the boolean it returns. restorePurchases wraps the ids that
 * BillingService.restore returns in an IAPRestoreIDs, with their count and a status of 1, and
 * fires onRestore.
 */
using UnityEngine;

namespace GVNativeIAP
{
    /// <summary>
    /// Buys one product from the store, or restores the products owned, and answers through its
    /// events.
    /// </summary>
    public class GVIAPButton : MonoBehaviour
    {
        public string productId;
        /// <summary>
        /// The events are created at field initialization, so code that adds this component can
        /// attach listeners at once.
        /// </summary>
        public GVIAPCustomEventButton onPurchaseSuccess = new GVIAPCustomEventButton();
        public GVIAPCustomEventButton onPurchaseFail = new GVIAPCustomEventButton();
        public GVIAPCustomEventRestore onRestore = new GVIAPCustomEventRestore();

        public void purchaseProduct()
        {
            if (BillingService.purchase(productId))
            {
                onPurchaseSuccess.Invoke();
            }
            else
            {
                onPurchaseFail.Invoke();
            }
        }

        public void restorePurchases()
        {
            IAPRestoreIDs result = new IAPRestoreIDs();
            result.productIds = BillingService.restore();
            result.count = result.productIds.Length;
            result.status = 1;
            onRestore.Invoke(result);
        }
    }
}
