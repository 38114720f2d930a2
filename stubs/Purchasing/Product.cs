// Stand-in for Unity IAP (UnityEngine.Purchasing): the product a purchase is about. Plain data, as
// in Unity IAP.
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
}
