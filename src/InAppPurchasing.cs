using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

/// <summary>
/// Owns the store connection for the single non-consumable "remove_ads" product and survives scene
/// loads.
/// </summary>
public class InAppPurchasing : MonoBehaviour, IStoreListener
{
    public static InAppPurchasing instance { get; private set; } // Singleton
    /// <summary>
    /// Static so a second instance created on a later scene reuses the same connection instead of
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    [HideInInspector]
    public RemoveAdsButton removeAdsButton;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Returns "OWNED" when a receipt exists, the localized price otherwise, and "-" before the
    /// store is ready.
    /// </summary>
    public string ProductPrice(string productID)
    {
        if (IsInitialized()) // Product exists, get the store specific price string
        {
            // Looks up by store-specific ID, unlike the purchase path, which uses the product ID.
            if (m_StoreController.products.WithStoreSpecificID(productID).hasReceipt)
            {
                return ("OWNED");
            }
            else
            {
                return m_StoreController.products.WithStoreSpecificID(productID).metadata.localizedPriceString;
            }
        }
        else
        {
            Debug.Log("Cannot get ID: " + productID + " price, IAP uninitialized");
            return "-";
        }
    }

    /// <summary>
    /// Safe to call repeatedly; it returns early once both store references are set.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add products
        builder.AddProduct("remove_ads", ProductType.NonConsumable);

        // Configure our store bindings and kick off the initialization process
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are only set together in OnInitialized, so a failed initialization leaves
    /// this false.
    /// </summary>
    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyItem(string productID)
    {
        BuyProductID(productID);
    }

    /// <summary>
    /// Exceptions are caught and logged so a failing store call never reaches the button handler.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            if (IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);

                // If the product exists (and is available for purchase) ask the store to purchase it
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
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


    /// <summary>
    /// Returns Complete in every case, so the store will not redeliver this purchase.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == "remove_ads")
        {
            // In the first scene ads are switched off directly; elsewhere the remove-ads button
            // handles it and must have been assigned.
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneAt(0))
            {
                if (AdLoader.instance != null)
                {
                    AdLoader.instance.DisableAds();
                }
                GSettings.instance.showAds = false;
            }
            else
            {
                removeAdsButton.RemoveAds();
            }
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Reports false while uninitialized, so callers cannot tell "not owned" from "not known yet".
    /// </summary>
    public bool AreAdsDisabled()
    {
        if (!IsInitialized())
        {
            Debug.Log("NOT INITIALIZED TO CHECK ADS");
            return false;
        }

        if (m_StoreController.products.WithStoreSpecificID("remove_ads").hasReceipt)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
