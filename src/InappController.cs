using CodeStage.AntiCheat.ObscuredTypes;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Unity IAP store listener kept alive across scenes. Store handles are static, so every static
/// entry point works on whichever instance initialized the store.
/// </summary>
public class InappController : MonoBehaviour , IStoreListener
{
    #region Singleton
    static InappController singleton;

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. Any later copy destroys
    /// its whole GameObject and returns before it can register itself.
    /// </summary>
    void Awake()
    {
        if (singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);

        }
    }
    #endregion


    public delegate void BuyIAPSuccess(int type);
    public static event BuyIAPSuccess BuySuccessfully;

    /// <summary>
    /// The check is against the static controller, so an instance created after the store is up
    /// never starts a second initialization.
    /// </summary>
    private void Start()
    {
        if (m_StoreController == null)
        {
            Init();
        }
    }

    private static bool created = false;
    public static IStoreController m_StoreController;
    public static IExtensionProvider m_StoreExtensionProvider;

    public const string diamond_150 = "com.mirorex.fontier.diamond.150";
    public const string diamond_1000 = "com.mirorex.fontier.diamond.1000";
    public const string diamond_2200 = "com.mirorex.fontier.diamond.2200";
    public const string diamond_3500 = "com.mirorex.fontier.diamond.3500";
    public const string diamond_4500 = "com.mirorex.fontier.diamond.4500";
    public const string propPackage = "com.mirorex.fontier.prop.package";
    public const string propPAVIA = "com.mirorex.fontier.pavia";
    public const string propThad = "com.mirorex.fontier.thad";
    public const string set_vip = "com.mirorex.fontier.vip.card";
    // Leaderboard id

    public const string leaderboardID = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Diamond packs are consumables and can be bought repeatedly. Item packs, heroes and the VIP
    /// card are non-consumables. Initialization is asynchronous and ends in OnInitialized or
    /// OnInitializeFailed.
    /// </summary>
    public void Init()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(diamond_150, ProductType.Consumable);
        builder.AddProduct(diamond_1000, ProductType.Consumable);
        builder.AddProduct(diamond_2200, ProductType.Consumable);
        builder.AddProduct(diamond_3500, ProductType.Consumable);
        builder.AddProduct(diamond_4500, ProductType.Consumable);
        builder.AddProduct(propPackage, ProductType.NonConsumable);
        builder.AddProduct(propPAVIA, ProductType.NonConsumable);
        builder.AddProduct(propThad, ProductType.NonConsumable);
        builder.AddProduct(set_vip, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }
    public static bool _isInit = false;
    public static bool IsInitialized()
    {
        // Both handles are assigned together in OnInitialized, so either one being null means
        // initialization has not completed.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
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
    /// Restoring only runs on Apple platforms. Restored products arrive through ProcessPurchase,
    /// the same path as new purchases.
    /// </summary>
    public static void RestorePurchases()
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
            apple.RestoreTransactions((result) =>
            {
                // The popup is shown whatever the restore result is, because the callback's bool
                // is never read.
                string title = ScriptLocalization.Get("InappRestoreTitle");
                string des = ScriptLocalization.Get("InappRestoreDes");
                MNPopup p = new MNPopup(title, des);
                p.AddAction("Ok", delegate { });
                p.AddDismissListener(delegate { });
                p.Show();
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// Content is credited only when receipt validation does not throw IAPSecurityException. Either
    /// way the purchase is returned as Complete, so the store finishes the transaction and will not
    /// deliver it again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var validPurchase = true; // Presume valid for platforms with no R.V.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(),
            Application.identifier);
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            // Apple receipts can list several products, so this may log more than the product just
            // bought.
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
        // The product id from the purchase event drives crediting, not the ids found in the
        // receipt.
        if (validPurchase)
        {
            //If valid Purchase
            BuySuccess(e.purchasedProduct.definition.id);
        }
        else
        {
            string title = ScriptLocalization.Get("InappPurchaseFailedTitle");
            string des = ScriptLocalization.Get("InappPurchaseFailedDes");
            MNPopup p = new MNPopup(title, des);
            p.AddAction("Ok", delegate { });
            p.AddDismissListener(delegate { });
            p.Show();

        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    /// <summary>
    /// This only starts the purchase. Crediting happens later in ProcessPurchase, and failures go
    /// to OnPurchaseFailed.
    /// </summary>
    public static void Buy(ObscuredString productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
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
    /// The body is the same as Buy, so calling this starts a new purchase of the product.
    /// </summary>
    public static void ConsumedProduct(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Grants the content for one product id. An unrecognised id credits nothing, but the game is
    /// still saved after the switch in every case.
    /// </summary>
    public static void BuySuccess(ObscuredString inAppID)
    {
        switch ((string)inAppID)
        {
            case diamond_150:
                // Each diamond pack gives a one-time first-purchase bonus, tracked by _valuesSale
                // slots 0 to 4 in pack order. For example, the first 150 pack adds 250 and later
                // ones add 150.
                if (GameStatic._valuesSale[0] == 0)
                {
                    GameStatic.Diamond = GameStatic.Diamond + 250;
                    GameStatic._valuesSale[0] = 1;
                }
                else
                {
                    GameStatic.Diamond = GameStatic.Diamond + 150;
                }
                // The lifetime diamond counter always adds the base amount, never the bonus.
                GameStatic.diamondIAPCount = GameStatic.diamondIAPCount + 150;
                // The event argument 1 to 5 identifies which diamond pack was bought.
                EventManager.TriggerEvent("BuyDiamond", 1);
                SoundManager.Play("BuySFX");
                // This adds a fixed price figure per product, not the store's localized price.
                GameStatic.countInappMoney += 0.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "150 Diamond", 1);
                break;
            case diamond_1000:
                if (GameStatic._valuesSale[1] == 0)
                {
                    GameStatic.Diamond = GameStatic.Diamond + 1500;
                    GameStatic._valuesSale[1] = 1;
                }
                else
                {
                    GameStatic.Diamond = GameStatic.Diamond + 1000;
                }
                GameStatic.diamondIAPCount = GameStatic.diamondIAPCount + 1000;
                EventManager.TriggerEvent("BuyDiamond", 2);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 4.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "1000 Diamond", 1);
                break;
            case diamond_2200:
                if (GameStatic._valuesSale[2] == 0)
                {
                    GameStatic.Diamond = GameStatic.Diamond + 3200;
                    GameStatic._valuesSale[2] = 1;
                }
                else
                {
                    GameStatic.Diamond = GameStatic.Diamond + 2200;
                }
                GameStatic.diamondIAPCount = GameStatic.diamondIAPCount + 2200;
                EventManager.TriggerEvent("BuyDiamond", 3);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 9.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "2200 Diamond", 1);
                break;
            case diamond_3500:
                if (GameStatic._valuesSale[3] == 0)
                {
                    GameStatic.Diamond = GameStatic.Diamond + 5000;
                    GameStatic._valuesSale[3] = 1;
                }
                else
                {
                    GameStatic.Diamond = GameStatic.Diamond + 3500;
                }
                GameStatic.diamondIAPCount = GameStatic.diamondIAPCount + 3500;
                EventManager.TriggerEvent("BuyDiamond", 4);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 14.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "3500 Diamond", 1);
                break;
            case diamond_4500:
                if (GameStatic._valuesSale[4] == 0)
                {
                    GameStatic.Diamond = GameStatic.Diamond + 7000;
                    GameStatic._valuesSale[4] = 1;
                }
                else
                {
                    GameStatic.Diamond = GameStatic.Diamond + 4500;
                }
                GameStatic.diamondIAPCount = GameStatic.diamondIAPCount + 4500;
                EventManager.TriggerEvent("BuyDiamond", 5);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 19.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "4500 Diamond", 1);
                break;
            case propPackage:
                // Adds 5 to bag slots 1 to 5. Slot 0 is not touched.
                GameStatic.ItemBagPrefs[1].Quantity += 5;
                GameStatic.ItemBagPrefs[2].Quantity += 5;
                GameStatic.ItemBagPrefs[3].Quantity += 5;
                GameStatic.ItemBagPrefs[4].Quantity += 5;
                GameStatic.ItemBagPrefs[5].Quantity += 5;
                EventManager.TriggerEvent("BuyProp", null);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 0.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "PropPackage", 1);

                break;
            case propPAVIA:
                GameStatic.SeedPrefs[0].seed += 50;
                GameStatic.getSoldierPref(61001).Soul += 250;
                // The unlock is written only when it is 0, so any other stored value is left
                // alone.
                if (GameStatic.HeroPrefs[4].Unlock == 0)
                {
                    GameStatic.HeroPrefs[4].Unlock = 1;
                }
                EventManager.TriggerEvent("BuyLina", null);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 2.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "Lina", 1);

                break;
            case propThad:
                GameStatic.Potion = GameStatic.Potion + 75;
                GameStatic.SeedPrefs[2].seed += 100;
                GameStatic.getSoldierPref(61003).Soul += 250;
                if (GameStatic.HeroPrefs[3].Unlock == 0)
                {
                    GameStatic.HeroPrefs[3].Unlock = 1;
                }
                EventManager.TriggerEvent("BuyThad", null);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 9.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "Thad", 1);
                break;
            case set_vip:
                // The VIP start is reset to now on the local clock, so a repeat purchase replaces
                // the earlier start rather than extending it.
                GameStatic.DayVipPurchase = DateTime.Now;
                GameStatic.vipExpire = 30;
                EventManager.TriggerEvent("BuyVIP", null);
                SoundManager.Play("BuySFX");
                GameStatic.countInappMoney += 9.99f;
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Inapp purchase", "VIP", 1);
                break;
        }
        //save
        DataManager.Instance.SaveGame();
    }
}
