/*
 * Checks the Upgrade and FreeCoin scenes by calling their click handlers directly, pressing keys,
 * switching internet reachability and advancing Engine time, then reading labels, active flags and
 * saved Config values. The upgrade tests cover hero unlocks, tabs, skill upgrades paid in gems,
 * tutorials, the Escape chain, and fighting with stamina and stage setups. Rock tests start from
 * openRocks, which seeds coins and rock counts before opening the rocks tab. Free-coin tests cover
 * task rewards, their cooldowns and the reward message, and wheel tests open the wheel with
 * showFreeBox(5) and check its video gate and stop-angle reward.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

// The upgrade screen, rock combining, the free-coin screen and the lucky wheel.
public class MenuTests
{
    static void online(bool on)
    {
        // Switches between a local network and no network, which decides whether video ads are
        // offered.
        Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    static bool clickable(string name)
    {
        return ob(name).GetComponent<Button>().interactable;
    }

    static UpgradeCanvasHandler upgrade()
    {
        // Looked up on each call, so it returns the handler of whichever Upgrade scene is loaded
        // at the time.
        return World.find<UpgradeCanvasHandler>();
    }

    static FreeBox task(string name)
    {
        return ob(name).GetComponent<FreeBox>();
    }

    // ---- the upgrade screen

    [Fact]
    public void upgradeScreenShowsTheActiveHero()
    {
        World.start("Upgrade");
        // The coin label shows the added 1500 after a second. A level-0 hero has 200 power and 100
        // life.
        Config.addCoin(1500);
        Engine.Run(1);
        Assert.Equal("Cấp: 0", txt("LevelText"));
        Assert.Equal("200", txt("PowerText"));
        Assert.Equal("100", txt("HpText"));
        Assert.Equal("1500", txt("CoinText"));
        Assert.Equal("[ ĐÃ CHỌN ]", txt("SelectHeroText"));
        Assert.True(ob("HeroView0(Clone)").activeInHierarchy);
    }

    [Fact]
    public void heroesUnlockAtStages10To30AndActivate()
    {
        World.start("Upgrade");
        Engine.Run(1);
        string[] names = { "", "THE DARK HERO", "UNIVERSAL MACHINE", "KING OF DESTRUCTION" };
        for (int hero = 1; hero <= 3; hero++)
        {
            // One stage short of 10 × hero keeps the hero locked and shows the stage needed, while
            // reaching it unlocks. For hero 2, a furthest stage of 19 is refused and 20 is
            // accepted.
            Config.maxLevel = 10 * hero - 1;
            upgrade().ClickSelectPlayer(hero);
            Engine.Frame();
            Assert.Equal("Cần hoàn thành màn " + 10 * hero + " để mở khoá.", txt("InstantMessageText"));
            Assert.True(ob("Lock" + hero).activeSelf);
            Config.maxLevel = 10 * hero;
            upgrade().ClickSelectPlayer(hero);
            Assert.Equal(names[hero], txt("HeroName"));
            Assert.False(ob("Lock" + hero).activeSelf);
        }
        // Hero 3 is chosen but not yet active, so the label differs from the selected one until
        // ClickActivateHero.
        Assert.Equal("CHỌN", txt("SelectHeroText"));
        upgrade().ClickActivateHero();
        Assert.Equal(3, WeaponManager.currentActivePlayerIndex);
        Assert.Equal("[ ĐÃ CHỌN ]", txt("SelectHeroText"));
        Assert.True(ob("Selected3").activeSelf);
    }

    [Fact]
    public void tabsAndSkillPanelFollowTheChosenHero()
    {
        World.start("Upgrade");
        Config.maxLevel = 10;
        // The first argument is the skill and the second the hero. Skill 2 of hero 1 at level 3 is
        // what the panel shows once hero 1 is chosen.
        WeaponManager.instance.directSetSkillLevel(2, 1, 3);
        upgrade().ClickSelectPlayer(1);
        upgrade().ClickTabButton(1);
        Assert.True(ob("RocksGroup").activeSelf);
        Assert.False(ob("SkillsGroup").activeSelf);
        upgrade().ClickTabButton(0);
        upgrade().ClickUpgradeSkill(2);
        Assert.Equal("Rift", txt("SkillName"));
        Assert.Equal("Lv.3", txt("SkillLevel"));
        Assert.Equal("skill2", ob("SkillIcon").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void skillUpgradePaysGemsUpToTheTableAndShortOfGemsOpensTheShop()
    {
        World.start("Upgrade");
        Config.addGems(5);
        upgrade().ClickUpgradeSkill(1);
        UUpgradeSkill panel = World.find<UUpgradeSkill>();
        panel.ClickUpgrade();   // level 0 to 1 for 2 gems
        Assert.Equal("Lv.1", txt("SkillLevel"));
        Assert.Equal("Lv.1", txt("SkillLevel1"));
        // 5 - 2 leaves 3 gems, and skill 1 at level 1 is worth 30 power.
        Assert.Equal("3", txt("GemsText"));
        Assert.Equal(30, WeaponManager.instance.getPowerByTag("ninja_weapon_skill1"));
        panel.ClickUpgrade();   // 4 gems needed
        // With 3 gems against 4 needed, the gem packs open and nothing is spent.
        Assert.True(ob("GemPacks").activeInHierarchy);
        Assert.Equal(3, Config.gemsAmount);
        WeaponManager.instance.directSetSkillLevel(1, 0, Config.maxTransformSupported);
        Config.addGems(1000);
        // At the last level of the table, the upgrade neither raises the level nor spends gems: 3
        // + 1000 = 1003.
        panel.ClickUpgrade();   // the last level of its power table
        Assert.Equal(Config.maxTransformSupported, WeaponManager.instance.directGetSkillLevel(1, 0));
        Assert.Equal(1003, Config.gemsAmount);
    }

    [Fact]
    public void tutorialsShowFightFirstThenUpgradeOnce()
    {
        World.start("Upgrade");
        Engine.Run(1.5f);
        // The first visit shows the fight tutorial. Closing it makes the next visit show the
        // upgrade tutorial, and closing that leaves neither.
        Assert.True(ob("TutorialFightPanel").activeSelf);
        Assert.False(ob("TutorialPanel").activeSelf);
        World.find<TutorialUI>().ClickCloseMe();
        SceneManager.LoadScene("Upgrade");
        Engine.Run(1.5f);
        Assert.False(ob("TutorialFightPanel").activeSelf);
        Assert.True(ob("TutorialPanel").activeSelf);
        World.find<TutorialUpgrade>().ClickCloseMe();
        SceneManager.LoadScene("Upgrade");
        Engine.Run(1.5f);
        Assert.False(ob("TutorialFightPanel").activeSelf || ob("TutorialPanel").activeSelf);
    }

    [Fact]
    public void escapeClosesHelpSkillPlayerShopThenGoesToTitle()
    {
        World.start("Upgrade");
        upgrade().ClickShowShop();
        upgrade().ClickUpgradePlayer();
        upgrade().ClickUpgradeSkill(0);
        upgrade().ClickShowHelpPanel();
        string[] panels = { "HelpPanel", "UpgradeSkillPanel", "UpgradePlayerPanel", "ShopPanel" };
        for (int i = 0; i < panels.Length; i++)
        {
            press(KeyCode.Escape);
            // Each Escape closes the most recently opened panel. After press i, only the panels
            // after index i stay open: first help, then skill, player and shop.
            for (int j = 0; j < panels.Length; j++) Assert.Equal(j > i, ob(panels[j]).activeSelf);
        }
        Assert.Equal("Upgrade", scene());
        press(KeyCode.Escape);
        Assert.Equal("Title", scene());
        Assert.True(World.saw("text LoadingTitle: Space Shooter"));   // through the loading screen
        // The title is reached through the loading screen, with Upgrade kept as the scene it came
        // from.
        Assert.Equal("Upgrade", Config.fromScene);
    }

    // ---- fighting from the upgrade screen

    [Fact]
    public void fightWithoutStaminaRefillsItByVideo()
    {
        World.start("Upgrade");
        // Empties stamina so that Fight has to refill it.
        Config.removeStamina(Config.maxStamina, true);
        online(false);
        upgrade().ClickFight();
        Assert.Equal("Rewarded Video Ads is not available!", txt("InstantMessageText"));
        // Offline there is no video, so stamina stays at 0.
        Assert.Equal(0, Config.getStamina());
        online(true);
        Config.battleMode = true;
        upgrade().ClickFight();
        Assert.True(World.saw("log ads rewarded video"));
        // Online in battle mode, the rewarded video refills stamina to 5/5, and the screen stays
        // on Upgrade instead of starting a fight.
        Assert.Equal("5/5", txt("StaminaText"));
        Assert.Equal("Upgrade", scene());
    }

    [Fact]
    public void fightLoadsGameWithOfflineOrServerSetup()
    {
        World.start("Upgrade");
        // At the last offline stage the local setup (win type 0) is used, even though a server
        // string is set. One stage further uses the server string, giving win type 1 and waves of
        // 5, 5 and 5.
        Config.currentScene = Config.maxStageOffline;
        AccountManager.instance.sceneSetupString = GameServer.getStageSetup(1);
        upgrade().ClickFight();
        Engine.Frame();
        Assert.Equal("Game", scene());
        Assert.Equal(Config.maxStamina - 1, Config.getStamina());
        Assert.Equal(0, World.find<SceneSetup>().winType);

        SceneManager.LoadScene("Upgrade");
        Config.currentScene = Config.maxStageOffline + 1;
        upgrade().ClickFight();
        Engine.Frame();
        Assert.Equal("Game", scene());
        // Each fight costs one stamina.
        Assert.Equal(Config.maxStamina - 2, Config.getStamina());
        SceneSetup setup = World.find<SceneSetup>();
        Assert.Equal(1, setup.winType);
        Assert.Equal(new[] { 5, 5, 5 }, setup.enemyWaveMaxList);
    }

    [Fact]
    public void battleModeFightsAndGoesBackToBattle()
    {
        World.start("Upgrade");
        Config.battleMode = true;
        Config.currentScene = Config.maxStageOffline + 1;
        AccountManager.instance.sceneSetupString = GameServer.getStageSetup(1);   // the last online stage's
        upgrade().ClickFight();
        Engine.Frame();
        Assert.Equal("Game", scene());
        Assert.Equal(0, World.find<SceneSetup>().winType);
        Assert.Equal(Config.maxStamina - 1, Config.getStamina());
        SceneManager.LoadScene("Upgrade");
        // After a battle-mode fight, Escape on Upgrade goes back to Battle rather than to the
        // title.
        press(KeyCode.Escape);
        Assert.Equal("Battle", scene());
    }

    // ---- combining rocks

    static UTabGroup2 openRocks(int coins, params int[] counts)
    {
        World.start("Upgrade");
        Config.addCoin(coins);
        // Index i is the rock level, so counts[i] rocks of level i are stored.
        for (int i = 0; i < counts.Length; i++) WeaponManager.instance.setRockAmount(i, counts[i]);
        upgrade().ClickTabButton(1);
        Engine.Frame();
        return World.find<UTabGroup2>();
    }

    [Fact]
    public void combiningThreeRocksGivesTheNextRock()
    {
        UTabGroup2 rocks = openRocks(1000, 4);
        // Three clicks on level 0 move three rocks into the slots, leaving 4 - 3 = 1, at a price
        // of 200.
        for (int i = 0; i < 3; i++) rocks.ClickRock(0);
        Assert.Equal("200", txt("Price"));
        Assert.Equal("1", txt("Rock0Count"));
        rocks.ClickUpgrade();
        Assert.True(ob("NewRock").activeSelf);
        Engine.Run(1.5f);
        // Combining spends 1000 - 200 = 800 and adds one level-1 rock after the animation.
        Assert.Equal(800, Config.getTotalCoin());
        Assert.Equal("800", txt("CoinText"));
        Assert.Equal("1", txt("Rock0Count"));
        Assert.Equal("1", txt("Rock1Count"));
    }

    [Fact]
    public void pickingAnotherLevelEmptiesTheSlots()
    {
        UTabGroup2 rocks = openRocks(1000, 2, 3);
        rocks.ClickRock(0);
        rocks.ClickRock(0);
        // Picking a level-1 rock empties the two level-0 slots back into their count. With fewer
        // than three in the slots the price reads "???".
        rocks.ClickRock(1);
        Assert.Equal("2", txt("Rock0Count"));
        Assert.Equal("???", txt("Price"));
        rocks.ClickRock(1);
        rocks.ClickRock(1);
        // Three level-1 rocks cost 400, against 200 for level 0.
        Assert.Equal("400", txt("Price"));
        rocks.ClickRemoveRock(0);
        // Removing one slot returns that rock to the level-1 count: 3 - 3 + 1 = 1.
        Assert.Equal("1", txt("Rock1Count"));
        rocks.ClickRemoveRock(1);
        rocks.ClickRemoveRock(2);
        // With every slot empty, the auto-select hint comes back and the price is hidden.
        Assert.True(ob("AutoSelect").activeSelf);
        Assert.False(ob("Price").activeSelf);
    }

    [Fact]
    public void autoPickTakesTheLowestLevelWithThree()
    {
        UTabGroup2 rocks = openRocks(1000, 2, 5, 4);
        // Level 0 holds only 2, so auto-pick takes level 1, the lowest level with at least three.
        rocks.ClickUpgrade();
        Engine.Run(1);
        for (int i = 0; i < 3; i++) Assert.Equal("rocks/rock1", ob("RockSlot" + i).GetComponent<Image>().sprite.name);
        Assert.Equal("400", txt("Price"));
    }

    [Fact]
    public void rocksPastTheSevenLevelsAreNotPicked()
    {
        UTabGroup2 rocks = openRocks(100000, 0, 0, 0, 0, 0, 0, 0, 3);
        // Level index 7 is never picked, whether clicked or auto-picked. The slots stay empty, the
        // combine button stays usable and the 3 rocks are kept.
        rocks.ClickRock(7);
        rocks.ClickUpgrade();   // auto-pick finds no level with three
        Engine.Run(1);
        Assert.False(ob("RockSlot0").activeSelf);
        Assert.True(clickable("CombineButton"));
        Assert.Equal(3, WeaponManager.instance.getRockAmount(7));
    }

    [Fact]
    public void combiningShortOfCoinsOpensTheShop()
    {
        UTabGroup2 rocks = openRocks(700, 0, 0, 3);
        ShopUI.priorityTabIndex = 1;
        // The first press auto-picks the three level-2 rocks, and the second tries to combine them
        // at a price above 700.
        rocks.ClickUpgrade();
        Engine.Run(1);
        rocks.ClickUpgrade();
        Engine.Run(1.5f);
        Assert.True(ob("ShopPanel").activeSelf);
        // priorityTabIndex 1 makes the shop open on coin packs, with neither coins nor rocks
        // taken.
        Assert.True(ob("CoinPacks").activeSelf);
        Assert.Equal(700, Config.getTotalCoin());
        Assert.Equal(3, WeaponManager.instance.getRockAmount(2));
    }

    // ---- free coins

    [Fact]
    public void sharingOnFacebookGives500Coins()
    {
        World.start("FreeCoin");
        // A share with the default result pays 500 and disables the share button.
        task("ShareBox").ClickFacebookShare();
        Engine.Run(1.5f);
        Assert.Equal(500, Config.getTotalCoin());
        Assert.Equal("500", txt("CoinText").Trim());
        Assert.StartsWith("Bạn đã nhận 500 coins", txt("MessageText"));
        Assert.False(clickable("ShareBoxButton"));
    }

    [Fact]
    public void aDisabledTaskButtonCallsNothing()
    {
        World.start("FreeCoin");
        // Clicks go through the scene's button path. The first pays 500 and disables the button,
        // and the second is ignored, leaving the total at 500.
        Program.click("FollowBox/FreeBox.ClickFollowGooglePlus", null);
        Engine.Run(1.5f);
        Program.click("FollowBox/FreeBox.ClickFollowGooglePlus", null);
        Engine.Run(1.5f);
        Assert.True(World.saw("button FollowBoxButton disabled"));
        Assert.Equal(500, Config.getTotalCoin());
    }

    [Fact]
    public void shareTaskReopens48HoursAfterTheLastShare()
    {
        World.start("FreeCoin");
        task("ShareBox").ClickFacebookShare();
        foreach (int hours in new[] { 47, 2 })
        {
            // Moving the last share back 47 hours keeps the task locked. A further 2 hours, 49 in
            // all, reopens it.
            Config.lastSharedTimeStamp -= hours * 3600;
            SceneManager.LoadScene("FreeCoin");
            Engine.Frame();
            Assert.Equal(hours == 2, clickable("ShareBoxButton"));
        }
    }

    [Fact]
    public void onlyACancelledOrFailedShareGrantsNothing()
    {
        World.start("FreeCoin");
        // A cancelled result and an error result each pay nothing and leave the button usable.
        // Only the default result pays.
        FB.nextShareResult = new ShareResult { Cancelled = true };
        task("ShareBox").ClickFacebookShare();
        FB.nextShareResult = new ShareResult { Error = "network" };
        task("ShareBox").ClickFacebookShare();
        Engine.Run(1.5f);
        Assert.Equal(0, Config.getTotalCoin());
        Assert.True(clickable("ShareBoxButton"));
        FB.nextShareResult = new ShareResult();
        task("ShareBox").ClickFacebookShare();
        Engine.Run(1.5f);
        Assert.Equal(500, Config.getTotalCoin());
        Assert.False(clickable("ShareBoxButton"));
    }

    [Fact]
    public void videoBoxWaitsForAVideoThenGives200()
    {
        World.start("FreeCoin");
        Config.addCoin(300);   // as the wheel adds coins while the screen is open
        online(false);
        World.find<FreeVideoBox>().ClickFreeVideo();
        Engine.Run(1.5f);
        // Offline, the label counts down and the button waits. Once online, the video plays and
        // 300 + 200 = 500.
        Assert.Equal("2 s", txt("VideoLabel"));
        Assert.False(clickable("VideoButton"));
        online(true);
        Engine.Run(1.5f);
        Assert.Equal("WATCH", txt("VideoLabel"));
        Assert.True(clickable("VideoButton"));
        Assert.Equal(500, Config.getTotalCoin());
        Assert.Equal("500", txt("CoinText").Trim());
        Assert.Equal("Bạn đã nhận 200 coins", txt("MessageText"));
    }

    [Fact]
    public void rewardMessageAsksForARatingUntilRated()
    {
        World.start("FreeCoin");
        task("LikeBox").ClickLikeFacebookPage();
        Engine.Run(1.5f);
        Assert.True(World.saw("url " + Config.facebookPageURL));
        // Until the player rates, the reward message's button asks for a rating. Using it opens
        // the rating page and thanks the player.
        Assert.Equal("ĐÁNH GIÁ", txt("MessageButtonText"));
        World.find<MessageBox>().ClickButton();
        Assert.True(World.saw("url " + Config.rateWebURL));
        Assert.Equal("Cám ơn bạn đã đánh giá game!", txt("MessageText"));
        task("FollowBox").ClickFollowGooglePlus();
        Engine.Run(1.5f);
        Assert.True(World.saw("url " + Config.googlePlusURL));
        Assert.Equal("Bạn đã nhận 500 coins", txt("MessageText"));
        // Once rated, the message button reads OK. The two tasks make 2 × 500 = 1000, and rating
        // from the message pays nothing.
        Assert.Equal("OK", txt("MessageButtonText"));
        Assert.Equal(1000, Config.getTotalCoin());
    }

    [Fact]
    public void rateOpensThePlatformsStore()
    {
        World.start();
        Application.platform = RuntimePlatform.IPhonePlayer;
        SceneManager.LoadScene("FreeCoin");
        Engine.Frame();
        // On iPhone the rate task box is hidden, and the free-rate handler opens the iOS store and
        // pays 500.
        Assert.False(ob("RateBox").activeSelf);
        World.find<FreeCoinEventHandler>().ClickFreeRate();
        Assert.True(World.saw("url " + Config.rateiOSURL));
        Assert.Equal(500, Config.getTotalCoin());

        Application.platform = RuntimePlatform.Android;
        SceneManager.LoadScene("FreeCoin");
        Engine.Frame();
        task("RateBox").ClickRate();
        Engine.Run(1.5f);
        Assert.True(World.saw("url " + Config.rateAndroidURL));
        Assert.Equal("Cám ơn bạn đã đánh giá game!", txt("MessageText"));
        // On Android the box is shown and opens the Android store, but the total stays at the 500
        // from the first rating.
        Assert.Equal(500, Config.getTotalCoin());
    }

    [Fact]
    public void escapeClosesTheMessageThenGoesBackWhereItCameFrom()
    {
        foreach (string from in new[] { "Title", "Upgrade" })
        {
            World.start("FreeCoin");
            Config.fromScene = from;
            World.find<FreeVideoBox>().ClickFreeVideo();
            Engine.Run(1);
            press(KeyCode.Escape);
            // The first Escape closes the message only. The second leaves for the title when it
            // came from the title, and for Market otherwise.
            Assert.False(ob("MessageBox").activeSelf);
            Assert.Equal("FreeCoin", scene());
            press(KeyCode.Escape);
            Assert.Equal(from == "Title" ? "Title" : "Market", scene());
        }
    }

    // ---- the lucky wheel

    static LuckyWheelUI openWheel()
    {
        // Box index 5 opens the lucky wheel.
        FreeCoinEventHandler.instance.showFreeBox(5);
        return World.find<LuckyWheelUI>();
    }

    [Fact]
    public void luckyWheelSpinsAfterAVideoAndRewardsItsBox()
    {
        World.start("FreeCoin");
        online(false);
        openWheel().ClickGo();
        Engine.Run(5);
        // Offline, Go shows a network message and the wheel never spins.
        Assert.Equal("Network not found! Please connect to internet!", txt("WheelInfo"));
        Assert.False(World.saw("sound wheel run"));

        online(true);
        LuckyWheelUI wheel = openWheel();
        wheel.ClickGo();
        Engine.Run(2);
        Assert.True(World.saw("log ads rewarded video"));
        wheel.ClickCloseMe();
        // Closing during the spin does not hide the wheel. After the spin it shows a reward whose
        // icon is one of the wheel's boxes, and then it closes.
        Assert.True(wheel.gameObject.activeSelf);
        Engine.Run(20);
        Assert.True(World.saw("show RewardBox"));
        Assert.Contains(wheel.boxes, b => b.sprite == ob("RewardIcon").GetComponent<Image>().sprite);
        Assert.False(wheel.gameObject.activeSelf);
    }

    [Fact]
    public void wheelRewardFollowsTheStopAngle()
    {
        World.start("FreeCoin");
        // It coasts 30 degrees more after the stop sound: 130 stops at 100, a turn of 260, box 6
        // (a level-3 rock); 175 stops at 145, a turn of 215, box 5 (a gem).
        foreach (float z in new[] { 130f, 175f })
        {
            // Cleared so that the wait below sees this spin's stop sound, not the one from the
            // spin before.
            Engine.Reported.Clear();
            openWheel().ClickGo();
            while (!World.saw("sound wheel stop")) Engine.Frame();
            Transform wheel = ob("Wheel").transform;
            Quaternion r = wheel.rotation;
            r.eulerAngles = new Vector3(0, 0, z);
            // Sets the z angle at the moment the stop sound plays. The reward is read from where
            // the wheel comes to rest.
            wheel.rotation = r;
            Engine.Run(7);
        }
        Assert.Equal(1, WeaponManager.instance.getRockAmount(3));
        Assert.Equal(1, Config.gemsAmount);
        Assert.Equal("gem", ob("RewardIcon").GetComponent<Image>().sprite.name);
        // The two spins yield one level-3 rock and one gem, and no coins.
        Assert.Equal(0, Config.getTotalCoin());
    }
}
