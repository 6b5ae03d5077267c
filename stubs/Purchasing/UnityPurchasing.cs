// Stand-in for Unity IAP's entry points and store: billing answers unpaid (OnPurchaseFailed) unless a test sets TestAnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        /// <summary>
        /// False: every purchase answers unpaid. Only a test sets it (nothing in the game or host does);
        /// then a purchase is paid and handed to ProcessPurchase with a receipt.
        /// </summary>
        public static bool TestAnswersPaid { get; set; }

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store initialises at once with the products asked for.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            LocalStore store = new LocalStore(listener, builder.products);
            listener.OnInitialized(store, store);
            store.Replay();
        }
    }

    internal class LocalStore : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;
        // Paid and not yet confirmed: kept across starts, as the store account keeps them, and handed over again.
        private static readonly List<Product> pending = new List<Product>();
        private static int orders;

        public ProductCollection products { get; }

        internal LocalStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection();
            foreach (ProductDefinition d in definitions) products.Add(new Product(d));
        }

        public void InitiatePurchase(string productId, string payload)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                listener.OnPurchaseFailed(new Product(new ProductDefinition(productId)), PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!StandardPurchasingModule.TestAnswersPaid)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = Receipt(productId, payload);
            Deliver(product);
        }

        /// <summary>After initialising, each unconfirmed purchase of a known product goes to ProcessPurchase again.</summary>
        internal void Replay()
        {
            foreach (Product old in pending.ToArray())
            {
                if (products.WithID(old.definition.id) == null) continue;
                pending.Remove(old);
                Deliver(new Product(old.definition) { receipt = old.receipt });
            }
        }

        private void Deliver(Product product)
        {
            if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
                pending.Add(product);
        }

        public void ConfirmPendingPurchase(Product product)
        {
            pending.Remove(product);
        }

        // Google Play shape: {"Store":..,"TransactionID":..,"Payload":"{\"json\":\"{..purchase data..}\",\"signature\":..}"}.
        private static string Receipt(string productId, string payload)
        {
            orders++;
            string order = "GPA.local-" + orders;
            string token = Guid.NewGuid().ToString("N");
            long time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            string data = "{\"orderId\":" + Quote(order) + ",\"productId\":" + Quote(productId)
                + ",\"purchaseTime\":" + time + ",\"purchaseState\":0,\"developerPayload\":" + Quote(payload ?? "")
                + ",\"purchaseToken\":" + Quote(token) + "}";
            string inner = "{\"json\":" + Quote(data) + ",\"signature\":" + Quote("") + "}";
            return "{\"Store\":\"GooglePlay\",\"TransactionID\":" + Quote(token) + ",\"Payload\":" + Quote(inner) + "}";
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
