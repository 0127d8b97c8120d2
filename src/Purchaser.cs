using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

/// <summary>
/// Owns the Unity IAP connection and grants rewards when the store reports a transaction. The
/// PlayerPrefs key "RestoreNum" decides how a transaction is treated. A value of 1 means the shop
/// has just started a purchase. Any other value makes ProcessPurchase treat it as a restore or as a
/// transaction the store redelivers.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// This is set from the constructor, so it points at the most recently created component. Shop
    /// reaches the store only through this field.
    /// </summary>
    public static Purchaser instance;

    /// <summary>
    /// Static so the controller outlives this component being recreated. Start skips initialization
    /// when it is already set.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    CrossPlatformValidator validator;

    public Purchaser()
    {
        instance = this;
    }

    private void Start()
    {
        // Cleared at launch so that transactions the store redelivers during initialization take
        // the restore path in ProcessPurchase. That path never pays out the consumable packs.
        PlayerPrefs.SetInt("RestoreNum", 0);

        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // These IDs must match the store listings exactly. ProcessPurchase compares against the
        // same literals with ordinal comparison.
        builder.AddProduct("com.gm.starpack1", ProductType.Consumable);
        builder.AddProduct("com.gm.starpack2", ProductType.Consumable);
        builder.AddProduct("com.gm.starpack3", ProductType.Consumable);
        builder.AddProduct("com.gm.starpack4", ProductType.Consumable);
        // These three non-consumables are the only products ProcessPurchase recognises when
        // RestoreNum is not 1. The four consumable packs above are paid out only on a fresh
        // purchase.
        builder.AddProduct("com.gm.starpack6", ProductType.NonConsumable);
        builder.AddProduct("com.retro.noads", ProductType.NonConsumable);
        builder.AddProduct("com.gm.infinite", ProductType.NonConsumable);
        Debug.Log("purchaser loaded");

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Starts a store purchase for a configured product ID. If the store isn't initialized, or the
    /// ID is unknown or unavailable, this only logs. No ProcessPurchase or OnPurchaseFailed
    /// callback follows, and RestoreNum keeps whatever value the caller set.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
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
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases. Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Unity IAP calls this for each new, pending or restored transaction. Returning Complete tells
    /// the store the transaction is finished, so it is not delivered again. This happens even for
    /// IDs that match no branch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("Restoring is happening1111111111111111111");
        // Within these files, Shop.BuyConsumable writes 1, Start writes 0 and Shop.RestoreIAP
        // writes 2.
        int restoreNumVar = PlayerPrefs.GetInt("RestoreNum");
        if (restoreNumVar == 1)
        {
            // A consumable product has been purchased by this user.
            Debug.Log("Purchase is happening1111111111111111111");
            // Every branch follows the same order. It credits the reward, sets the PlayerPrefs
            // flags, shows the popup (which refreshes the scene's balance text first), then
            // reports revenue.
            if (String.Equals(args.purchasedProduct.definition.id, "com.gm.starpack1", StringComparison.Ordinal))
            {
                StoreManager.instance.CreditBalance("Stars", 2500);
                PlayerPrefs.SetInt("noAds", 1);

                ShowPopUp("2500 Stars!","You Just Added 2500 + No Ads Between Levels!!");

                // The product is fetched again by its literal ID rather than taken from args. The
                // literal must stay identical to the ID this branch tested.
                Product purchasedProduct = m_StoreController.products.WithID("com.gm.starpack1");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                // This is the price in hundredths of the local currency unit. decimal.ToInt32
                // truncates toward zero, so 0.99 gives 99 and 1.999 gives 199.
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "StarPack1", "com.gm.starpack1", purchaseReceipt);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.starpack2", StringComparison.Ordinal))
            {
                StoreManager.instance.CreditBalance("Stars", 5000);
                PlayerPrefs.SetInt("noAds", 1);
                ShowPopUp("5000 Stars!", "You Just Added 5000 + No Ads Between Levels!!");

                Product purchasedProduct = m_StoreController.products.WithID("com.gm.starpack2");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "StarPack2", "com.gm.starpack2", purchaseReceipt);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.starpack3", StringComparison.Ordinal))
            {
                StoreManager.instance.CreditBalance("Stars", 10000);
                PlayerPrefs.SetInt("noAds", 1);
                ShowPopUp("10000 Stars!", "You Just Added 10000 + No Ads Between Levels!!");

                Product purchasedProduct = m_StoreController.products.WithID("com.gm.starpack3");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "StarPack3", "com.gm.starpack3", purchaseReceipt);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.starpack4", StringComparison.Ordinal))
            {
                StoreManager.instance.CreditBalance("Stars", 25000);
                PlayerPrefs.SetInt("noAds", 1);
                ShowPopUp("25000 Stars!", "You Just Added 25000 + No Ads Between Levels!!");

                Product purchasedProduct = m_StoreController.products.WithID("com.gm.starpack4");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "StarPack4", "com.gm.starpack4", purchaseReceipt);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.starpack6", StringComparison.Ordinal))
            {
                // On a fresh purchase this pack also credits 20000 Stars. The restore branch below
                // sets only its flags.
                StoreManager.instance.CreditBalance("Stars", 20000);
                PlayerPrefs.SetInt("infiniteLives", 1);
                PlayerPrefs.SetInt("infiniteBoosters", 1);
                PlayerPrefs.SetInt("noAds", 1);
                ShowPopUp("Infinite Pack!", "You Now Have Infinite Lives and Boosters!!");

                Product purchasedProduct = m_StoreController.products.WithID("com.gm.starpack6");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "StarPack6", "com.gm.starpack6", purchaseReceipt);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.retro.noads", StringComparison.Ordinal))
            {
                PlayerPrefs.SetInt("noAds", 1);
                ShowPopUp("No More Ads!", "You Will No Longer See Ads Between Levels!!");

                Product purchasedProduct = m_StoreController.products.WithID("com.retro.noads");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "No_Ads", "com.retro.noads", purchaseReceipt);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, "com.gm.infinite", StringComparison.Ordinal))
            {
                PlayerPrefs.SetInt("infiniteLives", 1);
                PlayerPrefs.SetInt("noAds", 1);
                ShowPopUp("Infinite Lives!", "You now have Infinite Lives!!");

                Product purchasedProduct = m_StoreController.products.WithID("com.gm.infinite");

                string purchaseReceipt = purchasedProduct.receipt;
                string currencyIso = purchasedProduct.metadata.isoCurrencyCode;
                int priceInCents = decimal.ToInt32(purchasedProduct.metadata.localizedPrice * 100);

                ReportAnalytics(currencyIso, priceInCents, "Infinite", "com.gm.infinite", purchaseReceipt);
            }
            // Reset after every fresh purchase, matched or not. The next transaction then takes
            // the restore path until Shop.BuyConsumable writes 1 again.
            PlayerPrefs.SetInt("RestoreNum", 0);
        }
        else
        {
            Debug.Log("Restoring is happening33333333333333");
            //restoring 
            if (String.Equals(args.purchasedProduct.definition.id, "com.gm.starpack6", StringComparison.Ordinal))
            {
                PlayerPrefs.SetInt("noAds", 1);
                PlayerPrefs.SetInt("infiniteLives", 1);
                PlayerPrefs.SetInt("infiniteBoosters", 1);
                Debug.Log("Restoring is " + args.purchasedProduct.definition.id);
            }
            // These are separate ifs, not else-if. The IDs are distinct, so at most one matches.
            if (String.Equals(args.purchasedProduct.definition.id, "com.retro.noads", StringComparison.Ordinal))
            {
                PlayerPrefs.SetInt("noAds", 1);
                Debug.Log("Restoring is " + args.purchasedProduct.definition.id);
            }
            if (String.Equals(args.purchasedProduct.definition.id, "com.gm.infinite", StringComparison.Ordinal))
            {
                PlayerPrefs.SetInt("infiniteLives", 1);
                PlayerPrefs.SetInt("noAds", 1);
                Debug.Log("Restoring is " + args.purchasedProduct.definition.id);
            }
        }
        Debug.Log("Restoring is happening44444444444444444");
        return PurchaseProcessingResult.Complete;
    }

    private void ReportAnalytics(string currency, int amount, string productName, string product, string receipt)
    {

        // The active scene name is sent as the cart type, recording which screen the purchase came
        // from.
        GameAnalytics.NewBusinessEventGooglePlay(currency,
               amount,
               productName,
               product,
               SceneManager.GetActiveScene().name,
               null,
               null);
    }

    /// <summary>
    /// Refreshes the scene's balance text before the popup so the new total is already shown. The
    /// popup is of the ok type, and its result is ignored.
    /// </summary>
    private void ShowPopUp(string title, string body)
    {
        UpdateText();
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
        {
            description = body,
            title = title,
            type = PopUpWindow.Type.ok
        }, result =>
        {

        });
    }

    /// <summary>
    /// Calls UpdateText on the UI singleton that belongs to the active scene. Scenes not listed are
    /// left alone. Each listed scene's Instance must exist while that scene is active, or this
    /// throws NullReferenceException.
    /// </summary>
    private void UpdateText()
    {
        switch (SceneManager.GetActiveScene().name)
        {

            case "MainMenu":
                GUIMainMenu.Instance.UpdateText();
                break;
            case "Map1":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map2":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map3":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map4":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "GamePlay":
                GUIControl.Instance.UpdateText();
                break;
            case "HNO_Challenge":
                HNOUIControlScript.Instance.UpdateText();
                break;
            case "3Star_Challenge":
                ThreeStarControlScript.Instance.UpdateText();
                break;
        }
    }

    /// <summary>
    /// This only logs; RestoreNum is left as it was.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
