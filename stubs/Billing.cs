// Stand-in for the app store's billing: no store is reached and nothing is ever charged. Every
// purchase answers not paid, except one that a test itself has approved beforehand.
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class AppStore
    {
        public static readonly List<string> asked = new List<string>();
        static bool approveNext;

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void ApproveNextPurchaseForTest() { approveNext = true; }

        public static bool Purchase(string productId)
        {
            asked.Add(productId);
            bool paid = approveNext;
            approveNext = false;
            Debug.Log("[store] " + productId + (paid ? " paid" : " not paid"));
            return paid;
        }
    }
}
