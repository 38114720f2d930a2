// Stand-in for Unity IAP (UnityEngine.Purchasing): the product a purchase is about and why a
// purchase failed. Plain data, as in Unity IAP.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        /// <summary>The store-independent product id (e.g. the diamond pack's id).</summary>
        public string id { get; private set; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public enum PurchaseFailureReason
    {
        /// <summary>No store to buy from (e.g. no internet).</summary>
        PurchasingUnavailable,
        /// <summary>Another purchase has not been answered yet.</summary>
        ExistingPurchasePending,
        /// <summary>The store did not take the payment.</summary>
        PaymentDeclined,
    }
}
