using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : Singleton<Purchaser>, IStoreListener
{
    /// <summary>
    /// Generic product ids; each also serves as the Google Play id, and ProcessPurchase matches on
    /// them.
    /// </summary>
    public static string kProductIDNoAds = "com.zalbelix.neoduo.noads";
    public static string kProductIDSmallOrbs = "com.zalbelix.neoduo.smallorbs";
    public static string kProductIDMediumOrbs = "com.zalbelix.neoduo.mediumorbs";
    public static string kProductIDLargeOrbs = "com.zalbelix.neoduo.largeorbs";
    public static string kProductIDHugeOrbs = "com.zalbelix.neoduo.hugeorbs";

    /// <summary>
    /// Short ids used only for the Apple App Store.
    /// </summary>
    public static string kProductIDNoAdsAppStore = "NoAds";
    public static string kProductIDSmallOrbsAppStore = "SmallOrbs";
    public static string kProductIDMediumOrbsAppStore = "MediumOrbs";
    public static string kProductIDLargeOrbsAppStore = "LargeOrbs";
    public static string kProductIDHugeOrbsAppStore = "HugeOrbs";

    /// <summary>
    /// Static, so a store set up once stays available to any later instance; both must be set for
    /// IsInitialized to pass.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    protected Purchaser()
    {
    }

    void Start()
    {
        // Checks only the controller; InitializePurchasing repeats the full check on both
        // references.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Products are registered by generic id; IDs maps each store to the id that store knows
        // the product by.
        builder.AddProduct(kProductIDSmallOrbs, ProductType.Consumable, new IDs()
        {
            { kProductIDSmallOrbsAppStore, AppleAppStore.Name },
            { kProductIDSmallOrbs, GooglePlay.Name },
        });

        builder.AddProduct(kProductIDMediumOrbs, ProductType.Consumable, new IDs()
        {
            { kProductIDMediumOrbsAppStore, AppleAppStore.Name },
            { kProductIDMediumOrbs, GooglePlay.Name },
        });

        builder.AddProduct(kProductIDLargeOrbs, ProductType.Consumable, new IDs()
        {
            { kProductIDLargeOrbsAppStore, AppleAppStore.Name },
            { kProductIDLargeOrbs, GooglePlay.Name },
        });

        builder.AddProduct(kProductIDHugeOrbs, ProductType.Consumable, new IDs()
        {
            { kProductIDHugeOrbsAppStore, AppleAppStore.Name },
            { kProductIDHugeOrbs, GooglePlay.Name },
        });

        // Non-consumable, so the store keeps ownership; the orb packs are consumable and can be
        // bought repeatedly.
        builder.AddProduct(kProductIDNoAds, ProductType.NonConsumable, new IDs()
        {
            { kProductIDNoAdsAppStore, AppleAppStore.Name },
            { kProductIDNoAds, GooglePlay.Name }
        });


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuySmallOrbs()
    {
        BuyProductID(kProductIDSmallOrbs);
    }

    public void BuyMediumOrbs()
    {
        BuyProductID(kProductIDMediumOrbs);
    }

    public void BuyLargeOrbs()
    {
        BuyProductID(kProductIDLargeOrbs);
    }

    public void BuyHugeOrbs()
    {
        BuyProductID(kProductIDHugeOrbs);
    }

    public void BuyNoAds()
    {
        BuyProductID(kProductIDNoAds);
    }

    /// <summary>
    /// Returns the store's localized price, or the label "Buy" when the store is not ready or does
    /// not know the id.
    /// </summary>
    public string GetPriceForItem(string productId)
    {
        if (IsInitialized())
        {
            // Fetch the Product reference.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null)
            {
                return product.metadata.localizedPriceString;
            }
            else
            {
                Debug.LogError("Couldn't fetch price for store item with id: " + productId);
                return "Buy";
            }
        }
        else
        {
            return "Buy";
        }
    }

    /// <summary>
    /// Failures are only logged; callers get no result, and purchases finish later through
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    /// <summary>
    /// From here IsInitialized is true; prices read before this showed "Buy" until RealMoneyStore's
    /// window is enabled again.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The references stay null, so buying and price lookups keep failing; nothing here retries.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Grants the item synchronously through RealMoneyStore, which saves at once, then reports
    /// Complete so the store does not deliver this purchase again. Ids are compared ordinally, so
    /// case must match exactly.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The small orbs pack has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDSmallOrbs, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<RealMoneyStore>.Instance.OnSmallOrbsPurchased();
        }
        // The medium orbs pack has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDMediumOrbs, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<RealMoneyStore>.Instance.OnMediumOrbsPurchased();
        }
        // The large orbs pack has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDLargeOrbs, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<RealMoneyStore>.Instance.OnLargeOrbsPurchased();
        }
        // The huge orbs pack has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHugeOrbs, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<RealMoneyStore>.Instance.OnHugeOrbsPurchased();
        }
        // Non consumables
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNoAds, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Singleton<RealMoneyStore>.Instance.OnNoAdsPurchased();
        }
        else
        {
            // Unrecognized products are still reported Complete below and will not be redelivered.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific id, not the generic one used everywhere else.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
