// Stand-in for the app store behind Unity IAP (Google Play billing): a plain stand-in that takes
// no money, so every purchase is answered unpaid (PaymentDeclined) on a later frame. The only way to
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

        /// <summary>Starts a purchase; the answer comes at the start of a later frame.</summary>
        internal static void Purchase(Product product, Action<Product> succeeded, Action<Product, PurchaseFailureReason> failed)
        {
            Hook();
            if (purchaseInProgress)
            {
                EngineLoop.NextFrame(() => failed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                EngineLoop.NextFrame(() => failed(product, PurchaseFailureReason.PurchasingUnavailable));
                return;
            }
            purchaseInProgress = true;
            EngineLoop.NextFrame(() =>
            {
                purchaseInProgress = false;
                string id = product.definition.id;
                if (approvals.TryGetValue(id, out int count) && count > 0)
                {
                    if (count == 1) approvals.Remove(id);
                    else approvals[id] = count - 1;
                    succeeded(product);
                }
                else
                {
                    failed(product, PurchaseFailureReason.PaymentDeclined);
                }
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
