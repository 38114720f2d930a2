// Stand-in for Unity IAP's codeless IAPButton (UnityEngine.Purchasing): a button component naming a
// product; PurchaseProduct (wired to the UI Button's onClick) buys it from the store stand-in
// (StandInStore) and raises onPurchaseComplete once it is bought.
using System;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        public void PurchaseProduct()
        {
            var product = new Product(new ProductDefinition(productId));
            StandInStore.Purchase(product, bought => { if (this != null) onPurchaseComplete.Invoke(bought); });
        }
    }
}
