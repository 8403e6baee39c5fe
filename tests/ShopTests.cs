/*
 * Drives the shop, the scene loader and the Vietnamese texts through scenes loaded in a fresh
 * world, checking on-screen texts, saved coins and gems, the ad flag and reported lines. Payment
 * is refused unless a test calls StandInStore.setPaidForTest(true), since World.start sets it back
 * to false. Many steps run Engine.Frame or Engine.Run so a panel or scene change takes effect
 * before the asserts.
 */
using Belranix.SceneLoader;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

// The shop, scene loading and the Vietnamese texts.
public class ShopTests
{
    /// <summary>
    /// Loads Upgrade, opens the shop through its handler and runs one frame before finding
    /// MyIAPManager.
    /// </summary>
    static MyIAPManager openShop()
    {
        World.start("Upgrade");
        UpgradeCanvasHandler.instance.ClickShowShop();
        Engine.Frame();
        return World.find<MyIAPManager>();
    }

    // ---- the shop

    [Fact]
    public void shopPurchaseIsAnsweredUnpaid()
    {
        MyIAPManager shop = openShop();
        Assert.Equal("(*) Chào mừng bạn đến shop!", txt("ShopMessage"));
        // The store is still unpaid from World.start, so this click is refused, leaving coins at 0
        // and ads on.
        shop.OnPurchaseClicked("robotbattle2_coin_5k");
        Assert.Equal("Thanh toán bị từ chối", txt("ShopMessage"));
        Assert.Equal(0, Config.getTotalCoin());
        Assert.False(Config.isNoAds());
    }

    [Fact]
    public void paidPurchasesGrantTheirPacksAndRemoveAds()
    {
        MyIAPManager shop = openShop();
        StandInStore.setPaidForTest(true);
        shop.OnPurchaseClicked("robotbattle2_coin_5k");
        Assert.Equal(5000, Config.getTotalCoin());
        Assert.Equal("5000", txt("CoinText"));
        Assert.True(Config.isNoAds());
        Assert.Equal("Tuyệt vời! Bạn đã nhận được 5000 coins!", txt("ShopMessage"));
        Assert.True(World.saw("fb purchase 0.99 USD robotbattle2_coin_5k"));
        // The universal pack adds 2000000 to the 5000 already held, giving 2005000, and sets gems
        // to 10000.
        shop.OnPurchaseClicked("robotbattle2_universal_pack");
        Assert.Equal(2005000, Config.getTotalCoin());
        Assert.Equal(10000, Config.gemsAmount);
        Assert.Equal("10000", txt("GemsText"));
        Assert.Equal("Quá ngầu! Bạn có 10000 gems + 2000000 coins!", txt("ShopMessage"));
        Assert.True(World.saw("fb purchase 99.9 USD robotbattle2_universal_pack"));
    }

    [Fact]
    public void removeAdsPurchaseOnlyRemovesAds()
    {
        World.start("FreeCoin");
        StandInStore.setPaidForTest(true);
        FreeCoinEventHandler.instance.ClickShowIAPPanel();
        Engine.Frame();
        World.find<MyIAPManager>().OnPurchaseClicked("robotbattle2_remove_ads");
        Assert.True(Config.isNoAds());
        Assert.Equal("Cool! Ads removed forever!", txt("IAPMessage"));
        Assert.Equal(0, Config.getTotalCoin());
        // Winning a game and running four seconds reaches the score screen, where no interstitial
        // line may be reported once ads are off.
        SceneManager.LoadScene("Game");
        Engine.Frame();
        GameManager.instance.endGame(true);
        Engine.Run(4);
        Assert.False(World.saw("log ads interstitial"));   // the score screen shows no ad
    }

    [Fact]
    public void unknownProductAndRestoreGrantNothing()
    {
        World.start("Upgrade");
        StandInStore.setPaidForTest(true);
        GameObject panel = ob("ShopPanel");
        // Before the panel is active the manager reports it is not initialized; activating it and
        // running a frame changes the answers of the later calls.
        panel.GetComponent<MyIAPManager>().RestorePurchases();
        Assert.True(World.saw("log RestorePurchases FAIL. Not initialized."));
        panel.SetActive(true);
        Engine.Frame();
        MyIAPManager shop = panel.GetComponent<MyIAPManager>();
        shop.OnPurchaseClicked("robotbattle2_coin_9k");
        Assert.Equal("ProductUnavailable", txt("ShopMessage"));
        // Restore depends on Application.platform: the default LinuxPlayer is refused, while
        // IPhonePlayer goes on.
        shop.RestorePurchases();
        Assert.True(World.saw("log RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        shop.RestorePurchases();
        Assert.True(World.saw("log RestorePurchases continuing: False. If no further messages, no purchases available to restore."));
        Assert.Equal(0, Config.getTotalCoin());
        // No reported line may start with the purchase prefix, so neither the unknown product nor
        // the restores counted as a sale.
        Assert.DoesNotContain(Engine.Reported, l => l.StartsWith("fb purchase"));
    }

    // ---- scene loading

    [Fact]
    public void buttonSkipWaitsForContinue()
    {
        World.start("Upgrade");
        bl_SceneLoader loader = World.find<bl_SceneLoader>();
        loader.skipType = SceneSkipType.Button;
        // With the Button skip the load to Title waits: after two seconds the scene is still
        // Upgrade, the loader is loading and the background shows the Title sprite, and only
        // ClickContinue switches.
        UpgradeCanvasHandler.instance.ClickBack();
        Engine.Run(2);
        Assert.Equal("Upgrade", scene());
        Assert.True(loader.isLoading());
        Assert.Equal("loading_Title", ob("LoadingBackground").GetComponent<Image>().sprite.name);
        loader.ClickContinue();
        Assert.Equal("Title", scene());
    }

    [Fact]
    public void anyKeySkipWaitsForAnotherKey()
    {
        World.start("Upgrade");
        World.find<bl_SceneLoader>().skipType = SceneSkipType.AnyKey;
        // Escape starts the load, but with AnyKey a second key is needed: a second later the scene
        // is still Upgrade, and Space finishes the switch.
        press(KeyCode.Escape);
        Assert.Equal("Space Shooter", txt("LoadingTitle"));
        Engine.Run(1);
        Assert.Equal("Upgrade", scene());
        press(KeyCode.Space);
        Assert.Equal("Title", scene());
    }

    // ---- Vietnamese texts

    [Fact]
    public void langGivesTheVietnameseWords()
    {
        World.start("Upgrade");
        Assert.Equal("vi", Lang.instance.getLangCode());
        Assert.Equal("CHIẾN", Lang.instance.getText("fight"));
        Assert.Equal("Đang tải...", Lang.instance.getText("loading_dot"));
    }

    [Fact]
    public void langGivesUnknownKeysBackAndFormatsNumbers()
    {
        World.start("Upgrade");
        // An unknown key comes back unchanged, and stage_x holds a slot that string.Format fills.
        Assert.Equal("no_such_key", Lang.instance.getText("no_such_key"));
        Assert.Equal("Màn #7", string.Format(Lang.instance.getText("stage_x"), 7));
        // With lang_code set to ar and the scene reloaded, fight comes back as its key, while the
        // coin text after a share is written in Arabic-Indic digits.
        PlayerPrefs.SetString("lang_code", "ar");
        SceneManager.LoadScene("FreeCoin");
        Engine.Frame();
        Assert.Equal("fight", Lang.instance.getText("fight"));
        ob("ShareBox").GetComponent<FreeBox>().ClickFacebookShare();
        Engine.Run(1.5f);
        Assert.Equal("٥٠٠", txt("CoinText"));
    }
}
