// Stand-in for Unity IAP: the store, listener and module interfaces src works with.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId, string payload);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    /// The store here always initialises, so no reason is ever given.
    public enum InitializationFailureReason { }
}
