// Stand-in for the Unity engine's in-app purchasing (UnityEngine.Purchasing): the types that
// src/iap.cs uses, and StandInStore, a store that drives the IStoreListener callbacks. It answers
// unpaid: no receipt, and a purchase fails, unless a test's own call sets bPaid.
using System;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum Result { True, False, Unsupported }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RefreshAppReceipt(Action<string> successCallback, Action errorCallback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductMetadata
    {
        public string localizedTitle = "", localizedDescription = "", isoCurrencyCode = "EUR", localizedPriceString = "";
        public decimal localizedPrice;
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public string transactionID;
        public string receipt;
    }

    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void ConfirmPendingPurchase(Product product);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
        public PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class SubscriptionInfo
    {
        Product product;
        internal SubscriptionInfo(Product p) { product = p; }
        public string getProductId() { return product.definition.id; }
        public DateTime getPurchaseDate() { return DateTime.Now; }
        public DateTime getExpireDate() { return DateTime.Now; }
        public Result isSubscribed() { return null != product.receipt ? Result.True : Result.False; }
        public Result isExpired() { return Result.False; }
        public Result isCancelled() { return Result.False; }
        public Result isFreeTrial() { return Result.False; }
        public Result isAutoRenewing() { return Result.False; }
        public TimeSpan getRemainingTime() { return TimeSpan.Zero; }
        public Result isIntroductoryPricePeriod() { return Result.False; }
        public string getIntroductoryPrice() { return ""; }
        public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }
        public long getIntroductoryPricePeriodCycles() { return 0; }
    }

    public class SubscriptionManager
    {
        Product product;
        /// <summary>
        /// intro_json is ignored here; in Unity it gives the introductory price details for Apple
        /// subscriptions.
        /// </summary>
        public SubscriptionManager(Product p, string intro_json) { product = p; }
        public SubscriptionInfo getSubscriptionInfo() { return new SubscriptionInfo(product); }
    }

    /// <summary>The store: one subscription product, unpaid unless bPaid is set.</summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public bool bPaid;
        public ProductCollection products { get; private set; }

        public StandInStore(string sProductId)
        {
            Product p = new Product();
            p.definition.id = sProductId;
            p.definition.type = ProductType.Subscription;
            products = new ProductCollection { all = new[] { p } };
        }

        /// <summary>
        /// Every extension request returns the store itself, so a T that the store does not
        /// implement throws InvalidCastException.
        /// </summary>
        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        /// <summary>
        /// The failure callback is always called, while Unity asks the App Store and returns the
        /// receipt on success.
        /// </summary>
        public void RefreshAppReceipt(Action<string> successCallback, Action errorCallback) { errorCallback(); }
        /// <summary>
        /// Unity completes the pending transaction with the store; here nothing happens.
        /// </summary>
        public void ConfirmPendingPurchase(Product product) { }

        public void Initialize(IStoreListener listener)
        {
            if (bPaid) products.all[0].receipt = "receipt";
            listener.OnInitialized(this, this);
        }

        public void Purchase(IStoreListener listener)
        {
            Product p = products.all[0];
            if (!bPaid) { listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined); return; }
            p.transactionID = "T" + DateTime.Now.Ticks;
            p.receipt = "receipt";
            listener.ProcessPurchase(new PurchaseEventArgs(p));
        }
    }
}
