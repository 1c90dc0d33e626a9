// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that never takes money. Initialize answers on a
// later frame with the products the builder was given, available and with no price known; a purchase
// answers unpaid (PaymentDeclined). Only a test's own call completes one, through the listener's ProcessPurchase.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    /// <summary>
    /// This stub gives the enum no members, unlike Unity IAP, whose reasons include
    /// PurchasingUnavailable and NoProductsAvailable. Nothing in the stub calls OnInitializeFailed.
    /// </summary>
    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    /// <summary>A product's identifiers in each store, in the collection initializer's { id, store } form.</summary>
    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> idByStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            idByStore[store] = id;
        }

        public IEnumerator GetEnumerator()
        {
            return idByStore.GetEnumerator();
        }
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The storeIDs argument is ignored here, and the store-specific id is always the
            // product id. Unity IAP takes the id given for the current store. The price string
            // stays empty.
            ProductDefinition definition = new ProductDefinition { id = id, storeSpecificId = id };
            products.all.Add(new Product { definition = definition, metadata = new ProductMetadata { localizedPriceString = "" }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static StoreController store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Engine.NextFrame(() =>
            {
                store = new StoreController { listener = listener, products = builder.products };
                listener.OnInitialized(store, store);
            });
        }

        /// <summary>
        /// For tests only: the store takes payment for the product, and the listener of the last Initialize gets
        /// its ProcessPurchase now.
        /// </summary>
        public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
        {
            return store.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = store.products.WithID(productId) });
        }

        private class StoreController : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: payment for " + product.definition.id + " was not made");
                Engine.NextFrame(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }
        }
    }
}
