/*
 * Sets up Unity IAP for a single non-consumable remove-ads product and handles its purchase,
 * restore and options toggle. The store controller and extension provider are static, so
 * initialization happens once and later instances reuse it. Purchases start in
 * BuyRemoveAdsProduct, and the store answers asynchronously through ProcessPurchase or
 * OnPurchaseFailed. A successful purchase stores a flag under AdsController's key in PlayerPrefs
 * and hides the banner, and OnOptionsButtonClicked shows the purchase buttons only while that key
 * is absent.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPController : MonoBehaviour, IStoreListener
{
    public string googlePlayProductID;

    public string AppleStoreProductID;

    public string GooglePlayLicenseKey;

    public GameObject removeAdsButton;
    public GameObject restorePuchase;

    /// <summary>
    /// Static, so they are shared by every instance and outlive scene loads. Both are set only in
    /// OnInitialized, and IsInitialized requires both.
    /// </summary>
    private static IStoreController m_StoreController;    

    static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Product ID used inside the app; InitializePurchasing maps the store-specific IDs set in the
    /// inspector onto it.
    /// </summary>
    private string removeAdsProductID = "removeADS"; 

    private void Start()
    {
        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (this.IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // As a NonConsumable the purchase can be restored later; each store gets its own product
        // ID under this one app-side ID.
        builder.AddProduct(removeAdsProductID, ProductType.NonConsumable, new IDs
            {
                {
                    AppleStoreProductID,
                    new string[] { "AppleAppStore" }
                },
                {
                    googlePlayProductID,
                    new string[] { "GooglePlay" }
                },
                    });

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(GooglePlayLicenseKey);

        // Initialization finishes asynchronously; until OnInitialized runs, buy and restore calls
        // only log a failure.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    } 

    public void BuyRemoveAdsProduct()
    {
        this.BuyProductID(this.removeAdsProductID);
    }

    void BuyProductID(string productId)
    { 
        if (IsInitialized())
        { 
            Product product = m_StoreController.products.WithID(productId);
                                                       
            // A purchase starts only for a known product that is available to buy; otherwise the
            // call just logs.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    } 

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is only attempted on iOS and macOS players; other platforms log that it is
        // unsupported.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>(); 

            // The callback reports only whether restoring ran; each restored purchase arrives
            // again through ProcessPurchase.
            apple.RestoreTransactions((bool result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    } 

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS"); 
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    } 

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    } 

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison on the app-side ID; any other product is logged and still completed.
        if (String.Equals(args.purchasedProduct.definition.id, removeAdsProductID, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: Remove Ads", args.purchasedProduct.definition.id));

            // OnOptionsButtonClicked checks only that this key exists. AdsController.instance must
            // be set when a purchase arrives.
            PlayerPrefs.SetInt(AdsController.instance.hasPurchasedRemoveAds, 1);
            AdsController.instance.HideBanner();
        }        
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells the store the purchase is fully handled, so it is not delivered again on
        // the next launch.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnOptionsButtonClicked()
    {
        // Once the remove-ads key exists, the click does nothing. Otherwise each click toggles
        // both buttons together, based on the remove-ads button's current state.
        if (!PlayerPrefs.HasKey(AdsController.instance.hasPurchasedRemoveAds))
        {
            if (!removeAdsButton.activeInHierarchy)
            {
                removeAdsButton.SetActive(true);
                restorePuchase.SetActive(true);
            }
            else
            {
                removeAdsButton.SetActive(false);
                restorePuchase.SetActive(false);
            }
        }
    }
}
