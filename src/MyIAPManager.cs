/*
 * Runs the in-app store. Start registers every product ID with Unity IAP and begins
 * initialization, and the store answers with OnInitialized or OnInitializeFailed.
 * OnPurchaseClicked then starts a purchase, and the store reports each result to ProcessPurchase
 * or OnPurchaseFailed. ProcessPurchase validates the receipt, turns the product ID into coins,
 * gems or ad removal in Config, writes a localized message to messageUI and logs the sale to
 * Facebook at a fixed USD price.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Facebook.Unity;


public class MyIAPManager : MonoBehaviour, IStoreListener {
    /// <summary>
    /// Set only in OnInitialized; both stay null until the store finishes initializing.
    /// </summary>
    private IStoreController myController;
    private IExtensionProvider myExtensions;

    private static System.Action<bool> _showVideoFinished;
    private static Dictionary<string, int> _productPrices;
    private static Action<bool> _purchaseFinished;

    /// <summary>
    /// Shop status label. Every welcome, success and failure message is written here, so it must be
    /// assigned before Start.
    /// </summary>
    public Text messageUI;

    /// <summary>
    /// Refreshes the coin display first, then builds the product list. Initialize is asynchronous,
    /// so the welcome text set right after it can later be replaced by an init-failure message.
    /// </summary>
    private void Start() {

        _updateUI();

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct("robotbattle2_coin_1k", ProductType.Consumable);
        builder.AddProduct("robotbattle2_coin_5k", ProductType.Consumable);
        builder.AddProduct("robotbattle2_coin_25k", ProductType.Consumable);
        builder.AddProduct("robotbattle2_coin_100k", ProductType.Consumable);
        builder.AddProduct("robotbattle2_coin_500k", ProductType.Consumable);
        builder.AddProduct("robotbattle2_coin_2m", ProductType.Consumable);

        // Product IDs are matched by exact ordinal comparison in ProcessPurchase and logPurchase,
        // so their spelling here must match both places character for character.
        builder.AddProduct("rb2_imited_offer1", ProductType.Consumable);
        builder.AddProduct("rb2_imited_offer2", ProductType.Consumable);

        // Ad removal is non-consumable only on iOS, where the store can restore it; on other
        // platforms it is consumable and can be bought again.
        if (Config.isIOS()) {
            builder.AddProduct("robotbattle2_remove_ads", ProductType.NonConsumable);
        }
        else {
            builder.AddProduct("robotbattle2_remove_ads", ProductType.Consumable);
        }

        builder.AddProduct("robotbattle2_gems_50", ProductType.Consumable);
        builder.AddProduct("robotbattle2_gems_200", ProductType.Consumable);
        builder.AddProduct("robotbattle2_gems_500", ProductType.Consumable);
        builder.AddProduct("robotbattle2_gems_3000", ProductType.Consumable);
        builder.AddProduct("robotbattle2_gems_10000", ProductType.Consumable);

        builder.AddProduct("robotbattle2_universal_pack", ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
        resetMessageUI();
    }

    private void _updateUI() {
        if (UpgradeCanvasHandler.instance != null) {
            UpgradeCanvasHandler.instance.updateUICoin();
        }
    }

    private void resetMessageUI() {
        messageUI.text =  Lang.instance.getText("welcome_to_shop");
    }

    private void setMessageUI(string t) {
        messageUI.text = t;
    }

    /// <summary>
    /// Saves the controller and extensions, then asks the Apple extension to restore past
    /// transactions. Restored items come back through ProcessPurchase.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {

        myController = controller;
        myExtensions = extensions;

        myExtensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) => {
            if (result) {
            } else {
            }
        });
    }

    private bool IsInitialized() {
        return myController != null && myExtensions != null;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        setMessageUI("NOT INIT: " + error.ToString());
    }

    /// <summary>
    /// Receipt validation comes first, and a rejected receipt ends the transaction with no reward.
    /// Otherwise the product ID picks one branch; an ID with no branch grants nothing. Every
    /// validated purchase is then logged and marked Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs pea) {

        // Checks receipts against the Google Play and Apple key data built into the app and
        // against the app's own bundle identifier.
        var validator = new CrossPlatformValidator(
                            GooglePlayTangle.Data(),
                            AppleTangle.Data(),
                            Application.identifier);

        try { 
            IPurchaseReceipt[] result = validator.Validate(pea.purchasedProduct.receipt);
            foreach (IPurchaseReceipt receipt in result) {
            }
        }
        catch (IAPSecurityException) {
            // Validate throws IAPSecurityException when a receipt fails the check. Returning
            // Complete still closes the transaction, so the store does not deliver it again, and
            // nothing is granted or logged.
            setMessageUI("Invalid receipt, not unlocking content");

            return PurchaseProcessingResult.Complete;
        }

        // Each coin branch credits the amount and formats cool_you_got_x_coins with the same
        // number; for example, robotbattle2_coin_5k adds 5000 and puts 5000 in {0}.
        if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_coin_1k", StringComparison.Ordinal)) {
            increaseCoins(1000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 1000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_coin_5k", StringComparison.Ordinal)) {
            increaseCoins(5000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 5000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_coin_25k", StringComparison.Ordinal)) {
            increaseCoins(25000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 25000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_coin_100k", StringComparison.Ordinal)) {
            increaseCoins(100000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 100000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_coin_500k", StringComparison.Ordinal)) {
            increaseCoins(500000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 500000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_coin_2m", StringComparison.Ordinal)) {
            increaseCoins(2000000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 2000000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "rb2_imited_offer1", StringComparison.Ordinal)) {
            // The offer packs use the coin path: offer1 adds 30000 coins and offer2 adds 3000000.
            increaseCoins(30000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 30000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "rb2_imited_offer2", StringComparison.Ordinal)) {
            increaseCoins(3000000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_coins"), 3000000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_remove_ads", StringComparison.Ordinal)) {
            // This is the only branch that skips the helpers, so it plays no sound and refreshes
            // no UI; its message is fixed English text.
            Config.setNoAds();
            setMessageUI("Cool! Ads removed forever!");
        }

        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_gems_50", StringComparison.Ordinal)) {
            increaseGems(50);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_gems"), 50));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_gems_200", StringComparison.Ordinal)) {
            increaseGems(200);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_gems"), 200));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_gems_500", StringComparison.Ordinal)) {
            increaseGems(500);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_gems"), 500));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_gems_3000", StringComparison.Ordinal)) {
            increaseGems(3000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_gems"), 3000));
        }
        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_gems_10000", StringComparison.Ordinal)) {
            increaseGems(10000);
            setMessageUI(string.Format(Lang.instance.getText("cool_you_got_x_gems"), 10000));
        }

        else if (String.Equals(pea.purchasedProduct.definition.id, "robotbattle2_universal_pack", StringComparison.Ordinal)) {
            // Calls both helpers, so the UI refresh, the sound and setNoAds each run twice. The
            // message puts 10000 in {0} for gems and 2000000 in {1} for coins.
            increaseGems(10000);
            increaseCoins(2000000);
            setMessageUI(string.Format(Lang.instance.getText("great_you_got_x_gems_and_y_coins"), 10000, 2000000));

        }
        else {
        }

        // Runs for every validated purchase, including IDs that matched no branch.
        logPurchase(pea.purchasedProduct.definition.id);

        return PurchaseProcessingResult.Complete;
    }

    private void logPurchase(string purchaseID) {
        
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["packagename"] = purchaseID;
        // Prices come from this switch, not from the store. An ID with no case, such as
        // robotbattle2_coin_1k, is logged at 0.
        float price = 0;
        switch (purchaseID) {
            case "robotbattle2_coin_5k":
            case "robotbattle2_remove_ads":
                price = 0.99f;
                break;

            case "rb2_imited_offer1":
            case "robotbattle2_gems_50":
                price = 1.99f;
                break;

            case "robotbattle2_gems_200":
            case "robotbattle2_coin_25k":
                price = 4.99f;
                break;

            case "robotbattle2_gems_500":
                price = 9.99f;
                break;

            case "robotbattle2_coin_100k":
                price = 19.9f;
                break;

            case "robotbattle2_gems_3000":
            case "robotbattle2_coin_500k":
                price = 39.9f;
                break;

            case "robotbattle2_gems_10000":
            case "robotbattle2_coin_2m":
                price = 79.9f;
                break;

            case "robotbattle2_universal_pack":
            case "rb2_imited_offer2":
                price = 99.9f;
                break;
        }
        // Sends the amount in USD to the Facebook SDK purchase event, with the product ID under
        // packagename.
        FB.LogPurchase(price, "USD", parameters);
    }

    /// <summary>
    /// Adds coins through Config, refreshes the shop UI, plays the pickup sound and also turns off
    /// ads, so any coin purchase removes ads. SoundManager.instance must already exist.
    /// </summary>
    private void increaseCoins(int numOfCoins) {
        Config.addCoin(numOfCoins);
        _updateUI();
        SoundManager.instance.playCatchedDiamond();
        Config.setNoAds();
    }

    /// <summary>
    /// Same steps for gems, so a gem purchase also removes ads.
    /// </summary>
    private void increaseGems(int numOfGems) {
        Config.addGems(numOfGems);
        _updateUI();
        SoundManager.instance.playCatchedDiamond();
        Config.setNoAds();
    }

    /// <summary>
    /// Picks the message by reason. Unavailable purchasing gets fixed English text, a declined
    /// payment gets the localized payment_declined text, and any other reason shows its enum name,
    /// such as UserCancelled.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
        string errorMsg;
        if (p == PurchaseFailureReason.PurchasingUnavailable) {
            errorMsg = "IAP may be disabled in device settings.";

            
        }
        else if (p == PurchaseFailureReason.PaymentDeclined) {
            errorMsg = Lang.instance.getText("payment_declined");


        } else {
            errorMsg = p.ToString();
        }

        setMessageUI(errorMsg);
    }

    /// <summary>
    /// OnInitialized must have run first; until then myController is null and this call throws
    /// NullReferenceException.
    /// </summary>
    public void OnPurchaseClicked(string productId) {
        myController.InitiatePurchase(productId);
    }

    /// <summary>
    /// Works only after initialization and only on Apple players; in every other case it writes a
    /// log line and returns.
    /// </summary>
    public void RestorePurchases() {

        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on Apple's devices
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
           Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem
            var apple = myExtensions.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases
            apple.RestoreTransactions((result) => {
                // Restored products reach ProcessPurchase separately; this callback only logs
                // whether the restore request succeeded.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
