// Stand-in for the app store behind Unity IAP (Google Play billing): a plain stand-in that takes
// no money, so every purchase stays unpaid (the game has no listener for a failed one). The only way to
// make a purchase succeed is a test's own call to ApproveNextPurchaseForTest; nothing in the start,
// the settings or the typed commands calls it. EngineLoop.Reset clears pending purchases and
// approvals.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        static readonly Dictionary<string, int> approvals = new Dictionary<string, int>();
        static bool purchaseInProgress;
        static bool hooked;

        /// <summary>TEST ONLY: the next purchase of this product id succeeds (once).</summary>
        public static void ApproveNextPurchaseForTest(string productId)
        {
            Hook();
            approvals.TryGetValue(productId, out int count);
            approvals[productId] = count + 1;
        }

        /// <summary>Starts a purchase; an approved one succeeds at the start of a later frame. Without
        /// internet, while another purchase is pending, or unapproved, nothing is bought.</summary>
        internal static void Purchase(Product product, Action<Product> succeeded)
        {
            Hook();
            if (purchaseInProgress || Application.internetReachability == NetworkReachability.NotReachable) return;
            purchaseInProgress = true;
            EngineLoop.NextFrame(() =>
            {
                purchaseInProgress = false;
                string id = product.definition.id;
                if (!approvals.TryGetValue(id, out int count) || count == 0) return;
                if (count == 1) approvals.Remove(id);
                else approvals[id] = count - 1;
                succeeded(product);
            });
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            EngineLoop.Resetting += Clear;
        }

        static void Clear()
        {
            approvals.Clear();
            purchaseInProgress = false;
            hooked = false;
            EngineLoop.Resetting -= Clear;
        }
    }
}
