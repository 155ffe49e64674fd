/*
 * Declares the serializable UnityEvent types for wiring purchase buttons and restore results in
 * the Inspector. Also holds a wrapper over the native iOS purchase and restore calls, and the
 * restore result type with a readable summary.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace GVNativeIAP
{
    [Serializable]
    public class GVIAPCustomEventButton : UnityEvent
    {

    }

    public class GVIAPIOS
    {

        /// <summary>
        /// "__Internal" binds to code linked into the iOS player itself, so these calls resolve
        /// only in an iOS build.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void restorePurchase();

        [DllImport("__Internal")]
        private static extern void purchaseProduct(string productId);

        public static void restorePurchases()
        {
            restorePurchase();
        }

        public static void purchaseThisProduct(string productId)
        {
            purchaseProduct(productId);
        }

    }

    [Serializable]
    public class GVIAPCustomEventRestore : UnityEvent<IAPRestoreIDs>
    {

    }

    [Serializable]
    public class IAPRestoreIDs
    {
        public int status = -1;
        public int count;
        public string[] productIds;

        public override string ToString()
        {
            string str = string.Empty;
            str += "status: " + status;
            str += " count: " + count;
            str += " productIds: ";
            if (productIds != null)
            {
                // Each id is written with its index: two ids a and b give " [0] a :  [1] b : ".
                for (int i = 0; i < productIds.Length; i++)
                {
                    str += " [" + i + "] " + productIds[i] + " : ";
                }
            }
            return str;
        }
    }
}
