// Stand-in for Unity IAP: products as the store stand-in knows them (ids only; no store prices here).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; }

        public string id { get; }
    }

    /// <summary>No store answers here, so the title is the product id and there is no price (0, "").</summary>
    public class ProductMetadata
    {
        internal ProductMetadata(string localizedPriceString, string localizedTitle, decimal localizedPrice)
        {
            this.localizedPriceString = localizedPriceString;
            this.localizedTitle = localizedTitle;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata("", definition.id, 0m);
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>Set when a purchase is paid: a Google Play style receipt.</summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal void Add(Product product) { all.Add(product); }

        /// <summary>Null for an id that was not added to the builder.</summary>
        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }
}
