// Stands in for Unity IAP (UnityEngine.Purchasing and .Security), the app store's billing. The
// store answers unpaid; only a test's own call to StandInStore.setPaidForTest(true) makes it paid.
// The store keys (GooglePlayTangle, AppleTangle) are not part of this project: they hold none.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined }
    /// <summary>
    /// This is empty in this stub, so no start failure can be named; Unity IAP lists reasons here.
    /// </summary>
    public enum InitializationFailureReason { }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController { void InitiatePurchase(string productId); }
    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return _instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The type argument is dropped here; Unity IAP keeps it on the product definition.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.products);
            // This stub answers at once, inside Initialize; Unity IAP calls OnInitialized
            // asynchronously after the store replies.
            listener.OnInitialized(store, store);
        }
    }

    // The stand-in store: its receipts read "StandInStore;paid;APP_ID;PRODUCT_ID".
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static bool _paid;
        readonly IStoreListener _listener;
        readonly List<ProductDefinition> _products;

        // For tests only: whether purchases are paid from now on.
        public static void setPaidForTest(bool paid) { _paid = paid; }

        internal StandInStore(IStoreListener listener, List<ProductDefinition> products)
        {
            _listener = listener;
            _products = products;
        }

        public void InitiatePurchase(string productId)
        {
            ProductDefinition definition = _products.Find(d => d.id == productId);
            if (definition == null)
            {
                Engine.Say("store " + productId + " unavailable");
                _listener.OnPurchaseFailed(new Product(new ProductDefinition(productId)), PurchaseFailureReason.ProductUnavailable);
            }
            else if (!_paid)
            {
                Engine.Say("store " + productId + " declined");
                _listener.OnPurchaseFailed(new Product(definition), PurchaseFailureReason.PaymentDeclined);
            }
            else
            {
                Engine.Say("store " + productId + " paid");
                Product product = new Product(definition);
                product.receipt = "StandInStore;paid;" + Application.identifier + ";" + productId;
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        // Nothing was bought before, so nothing is restored.
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt { }

    class StandInReceipt : IPurchaseReceipt { }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class CrossPlatformValidator
    {
        readonly string _appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            // Both keys are ignored here, while Unity IAP's validator uses them to check Google
            // Play and Apple receipt signatures.
            _appId = appBundleId;
        }

        // Accepts only a paid receipt of the stand-in store for this app.
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string[] parts = (unityIAPReceipt ?? string.Empty).Split(';');
            if (parts.Length != 4 || parts[0] != "StandInStore" || parts[1] != "paid" || parts[2] != _appId)
                throw new IAPSecurityException("invalid receipt");
            return new IPurchaseReceipt[] { new StandInReceipt() };
        }
    }

    public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
    public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }
}
