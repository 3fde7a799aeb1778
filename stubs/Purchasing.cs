// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app stores behind it. Initialize hands
// the listener a controller with the builder's products at once. Every purchase answers unpaid
// (OnPurchaseFailed) unless a test's own call sets storePays; then ProcessPurchase gets it.
// Apple's restore reports that it ran, with nothing to restore.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public class IDs : IEnumerable
    {
        /// <summary>
        /// In this stub the ids and stores given are dropped and nothing is enumerated, unlike
        /// Unity, which keeps each store's own product id.
        /// </summary>
        public void Add(string id, params string[] stores) { }
        public IEnumerator GetEnumerator() { yield break; }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // In this stub the type and storeIDs are ignored and the store-specific id is always
            // the plain id; Unity takes it from the IDs given for the current store.
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }

        public T Configure<T>() { return (T)(object)new Store(null, null); }
    }

    public static class UnityPurchasing
    {
        public static bool storePays; // only a test sets it

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayConfiguration
    {
        readonly IStoreListener listener;
        readonly ProductCollection collection;

        public Store(IStoreListener listener, ProductCollection collection) { this.listener = listener; this.collection = collection; }

        public ProductCollection products { get { return collection; } }

        public void InitiatePurchase(Product product)
        {
            if (UnityPurchasing.storePays) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() { return (T)(object)this; }
        public void RestoreTransactions(Action<bool> callback) { callback(true); }
        /// <summary>
        /// In this stub the key is dropped.
        /// </summary>
        public void SetPublicKey(string key) { }
    }
}
