// Stand-in for Prime31 IAP (combo billing plug-in): logs every call; purchases answer unpaid unless a test sets testPays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class IAPProduct { }

    public static class IAP
    {
        /// <summary>Only tests set this: when true a purchase answers paid.</summary>
        public static bool testPays;

        public static void init(string androidPublicKey) { Debug.Log("IAP.init " + androidPublicKey); }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            Debug.Log("IAP.requestProductData " + string.Join(",", androidSkus ?? new string[0]));
            completionHandler(new List<IAPProduct>());
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            Debug.Log("IAP.purchaseConsumableProduct " + productId + " paid: " + testPays);
            completionHandler(testPays, testPays ? null : "not paid");
        }
    }
}
