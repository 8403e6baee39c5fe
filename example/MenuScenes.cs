/*
 * Builds the upgrade and free-coin scenes in code. Each builder first runs common() and
 * sceneLoader(), then makes a canvas with a handler component and fills the handler's fields with
 * child texts, images, buttons and panels. Each button's onClick gets a method of its own
 * component. Program.click later finds that button by the delegate's target and method name.
 * Objects made with a final false argument start hidden. The loader's scenes table lets
 * bl_SceneLoader.LoadLevel show a display name, description and background for the scene it is
 * asked to load.
 */
using Belranix.SceneLoader;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scenes: the upgrade screen and the free-coin screen, built as their scene files hold
/// them.
/// </summary>
public static partial class Scenes
{
    // The loading screen each menu scene holds; Config.loadScene loads through it.
    static void sceneLoader()
    {
        GameObject g = obj("SceneLoader");
        bl_SceneLoader loader = g.AddComponent<bl_SceneLoader>();
        // With Instant, LoadLevel fills the texts and background and then calls
        // SceneManager.LoadScene in the same call, without waiting for a key or ClickContinue.
        loader.skipType = SceneSkipType.Instant;
        loader.sceneNameTxt = text("LoadingTitle", g.transform);
        loader.descriptionTxt = text("LoadingDescription", g.transform);
        loader.backgroundImg = add<Image>("LoadingBackground", 0, 0, g.transform);
        // Columns are the scene name passed to LoadLevel, the display name and the description.
        // LoadLevel searches the rows by SceneName, so row order does not matter, and a name with
        // no row leaves the texts as they were.
        string[,] info = {
            { "Title", "Space Shooter", "Defend the galaxy!" },
            { "Market", "Market", "Heroes, items and special offers." },
            { "Upgrade", "Upgrade", "Choose your hero, train skills and combine rocks." },
            { "Game", "Battle", "Clear the waves and beat the boss." },
            { "FreeCoin", "Free Coins", "Share, like, follow, rate or watch a video for coins." } };
        // The size 5 and the loop bound must match the rows of info: a sixth row would be skipped,
        // and fewer rows would throw IndexOutOfRangeException inside the loop.
        loader.scenes = new bl_SceneLoaderInfo[5];
        for (int i = 0; i < 5; i++)
        {
            // Each scene gets a single 16×9 sprite named "loading_" plus its scene name, and
            // LoadLevel only ever shows Backgrounds[0].
            loader.scenes[i] = new bl_SceneLoaderInfo {
                Backgrounds = new Sprite[] { new Sprite("loading_" + info[i, 0], new Vector2(16, 9)) },
                SceneName = info[i, 0], DisplayName = info[i, 1], Description = info[i, 2] };
        }
    }

    // ---- the upgrade screen

    static void buildUpgrade()
    {
        common();
        sceneLoader();
        // By its Awake, AccountManager keeps the first instance across scene loads and destroys
        // later copies, so loading Upgrade again does not leave two.
        add<AccountManager>("AccountManager");

        GameObject canvas = obj("UpgradeCanvas");
        Transform c = canvas.transform;
        // The handler sits on the canvas itself, and c is the parent of almost everything built
        // below.
        UpgradeCanvasHandler h = canvas.AddComponent<UpgradeCanvasHandler>();
        h.totalCoinText = text("CoinText", c);
        h.totalGemsText = text("GemsText", c);
        h.playerNameTxt = text("HeroName", c);
        h.levelText = text("LevelText", c);
        h.levelValText = text("LevelValue", c);
        // The three value lines are bare GameObjects with no Image, unlike the texts beside them.
        h.levelValLine = obj("LevelLine", 0, 0, c);
        h.powerText = text("PowerText", c);
        h.powerValLine = obj("PowerLine", 0, 0, c);
        h.hpText = text("HpText", c);
        h.hpValLine = obj("HpLine", 0, 0, c);
        h.disableButtonColor = new Color(0.5f, 0.5f, 0.5f);
        h.selectHeroButton = add<Button>("SelectHeroButton", 0, -2, c);
        h.selectHeroTxt = text("SelectHeroText", h.selectHeroButton.transform);
        // The delegate's Target is the handler, which lets "click
        // UpgradeCanvasHandler.ClickActivateHero" find this button and refuse the call while the
        // button is not interactable.
        h.selectHeroButton.onClick = h.ClickActivateHero;

        // four heroes: the hero shown, its button with marks, its lock
        h.playerPrefabs = new GameObject[4];
        h.heroSelectButtons = new GameObject[4];
        h.playerLocks = new GameObject[4];
        // Hero buttons sit at x = -6 + 4·i, that is -6, -2, 2 and 6, on y = -4. Highlight and
        // selected marks start hidden. The lock is active only when i > 0, so hero 0 starts
        // unlocked and heroes 1 to 3 locked.
        for (int i = 0; i < 4; i++)
        {
            // Each hero view comes from prefab(), tagged "Untagged", placed at (0, 1) and shown by
            // a 2×2 sprite "hero" plus its index.
            GameObject view = prefab("HeroView" + i);
            view.transform.position = new Vector3(0, 1, 0);
            view.AddComponent<SpriteRenderer>().sprite = new Sprite("hero" + i, new Vector2(2, 2));
            h.playerPrefabs[i] = view;
            UHeroButton b = add<UHeroButton>("HeroButton" + i, -6 + 4 * i, -4, c);
            b.highLightOb = obj("HighLight" + i, -6 + 4 * i, -4, b.transform, false);
            b.selectedOb = obj("Selected" + i, -6 + 4 * i, -4, b.transform, false);
            h.heroSelectButtons[i] = b.gameObject;
            h.playerLocks[i] = obj("Lock" + i, -6 + 4 * i, -4, b.transform, i > 0);
        }

        // the gamepad buttons of the hero shown
        h.skillImgs = new Image[4];
        // Four gamepad images in a row at x 4 to 7, y -3, directly under the canvas.
        for (int i = 0; i < 4; i++) h.skillImgs[i] = add<Image>("Gamepad" + i, 4 + i, -3, c);

        // tabs: skills, and combining rocks
        string[] tabs = { "Skills", "Rocks" };
        h.tabButtons = new GameObject[2];
        h.tabGroups = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            UTabButton tb = add<UTabButton>("Tab" + tabs[i], 3 + 2 * i, 3, c);
            tb.selectedOb = obj("Tab" + tabs[i] + "Selected", 3 + 2 * i, 3, tb.transform, i == 0);
            h.tabButtons[i] = tb.gameObject;
            h.tabGroups[i] = obj(tabs[i] + "Group", 5, 0, c, i == 0);
        }
        h.skillButtonImgs = new Image[4];
        h.skillLevelTxts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Skill icons are children of tabGroups[0], so hiding the Skills group hides them, and
            // each level text is a child of its icon.
            Image icon = add<Image>("SkillButton" + i, 4 + i, 1, h.tabGroups[0].transform);
            icon.sprite = new Sprite("skill" + i, new Vector2(1, 1));
            h.skillButtonImgs[i] = icon;
            h.skillLevelTxts[i] = text("SkillLevel" + i, icon.transform);
        }

        // The rock component sits on the Rocks group, which starts inactive, so it starts inside a
        // hidden object.
        UTabGroup2 rocks = h.tabGroups[1].AddComponent<UTabGroup2>();
        Transform r = rocks.transform;
        rocks.RockTextInfos = new Text[7];
        for (int i = 0; i < 7; i++) rocks.RockTextInfos[i] = text("Rock" + i + "Count", r);
        rocks.RockBoxUpgrades = new Image[3];
        // The three combine slots and the new-rock image start hidden, while all seven rock count
        // texts are created active.
        for (int i = 0; i < 3; i++) rocks.RockBoxUpgrades[i] = add<Image>("RockSlot" + i, 4 + i, 0, r, false);
        rocks.newRockImg = add<Image>("NewRock", 5, 1, r, false);
        rocks.upgradeBtn = add<Button>("CombineButton", 5, -1, r);
        rocks.upgradeBtn.onClick = rocks.ClickUpgrade;
        rocks.autoSelectImg = obj("AutoSelect", 5, -1, rocks.upgradeBtn.transform);
        rocks.priceIconImg = obj("PriceIcon", 5, -1, rocks.upgradeBtn.transform, false);
        rocks.priceTxt = text("Price", rocks.upgradeBtn.transform);
        // text() has no active parameter, so the price text is hidden after it is made, matching
        // the hidden price icon above.
        rocks.priceTxt.gameObject.SetActive(false);

        // panels that act when shown
        h.upgradePlayerPanel = obj("UpgradePlayerPanel", 0, 0, c, false);
        // The skill panel starts hidden, but its icon and texts are active children, so they
        // appear as soon as the panel is shown.
        UUpgradeSkill skill = add<UUpgradeSkill>("UpgradeSkillPanel", 0, 0, c, false);
        skill.iconImg = add<Image>("SkillIcon", 0, 1, skill.transform);
        skill.nameTxt = text("SkillName", skill.transform);
        skill.levelTxt = text("SkillLevel", skill.transform);
        h.upgradeSkillPanel = skill.gameObject;
        h.helpPanel = obj("HelpPanel", 0, 0, c, false);
        // Only the label's value matters here; the returned Text is not kept in any field.
        text("HelpText", h.helpPanel.transform, "Upgrade your hero and skills with coins and gems.");

        GameObject shop = obj("ShopPanel", 0, 0, c, false);
        shop.AddComponent<MyIAPManager>().messageUI = text("ShopMessage", shop.transform);
        // Both shop components live on one object. The coin-packs tab starts active and the
        // gem-packs tab hidden.
        shop.AddComponent<ShopUI>().tabs = new GameObject[] { obj("CoinPacks", 0, 0, shop.transform), obj("GemPacks", 0, 0, shop.transform, false) };
        h.shopPanel = shop;

        UStaminaBoxUI stamina = add<UStaminaBoxUI>("StaminaBox", 6, 4, c);
        stamina.staminaTxt = text("StaminaText", stamina.transform);
        add<UpgradeCanvasBattleUI>("BattleUI", 0, 0, c);

        // The handler's panel fields hold GameObjects, so each component's gameObject is stored.
        h.loadingUI = add<ULoadingUI>("LoadingUI", 0, 0, c, false).gameObject;
        UInstantMessageUI message = add<UInstantMessageUI>("InstantMessage", 0, 2, c, false);
        message.msgTxt = text("InstantMessageText", message.transform);
        h.instantMsgPanel = message.gameObject;
        h.tutorialFightPanel = add<TutorialUI>("TutorialFightPanel", 0, 0, c, false).gameObject;
        text("TutorialFightText", h.tutorialFightPanel.transform, "Tap FIGHT to start the battle!");
        h.tutorialPanel = add<TutorialUpgrade>("TutorialPanel", 0, 0, c, false).gameObject;
        text("TutorialText", h.tutorialPanel.transform, "Upgrade your hero and skills here!");
    }

    // ---- the free-coin screen

    static void buildFreeCoin()
    {
        common();
        sceneLoader();
        // Kept only as a live object in the scene; no field refers to it.
        add<MyFacebookService>("MyFacebookService");

        GameObject canvas = obj("FreeCoinCanvas");
        Transform c = canvas.transform;
        FreeCoinEventHandler h = canvas.AddComponent<FreeCoinEventHandler>();
        h.txtCoin = text("CoinText", c);

        MessageBox box = add<MessageBox>("MessageBox", 0, 0, c, false);
        // The box's messageBoxOb is its own object, which starts inactive, so the same object is
        // the box and what gets shown or hidden.
        box.messageBoxOb = box.gameObject;
        box.messageTxt = text("MessageText", box.transform);
        box.buttonTxt = text("MessageButtonText", box.transform);
        h.messageBoxOb = box.gameObject;

        // the free tasks, the video box and the lucky wheel panel, shown and hidden by index
        string[] names = { "ShareBox", "LikeBox", "FollowBox", "RateBox" };
        // names, keys and the method array in the loop are parallel by index: share, like, follow,
        // rate. freeboxs gets slots 0 to 3 for these tasks, 4 for the video box and 5 for the
        // wheel.
        string[] keys = { "is_shared_facebook", "is_liked_facebook", "is_followed_gplus", "is_rated" };
        h.freeboxs = new GameObject[6];
        for (int i = 0; i < 4; i++)
        {
            // Tasks stack down the left at y = 3 - 1.5·i, that is 3, 1.5, 0 and -1.5, each with
            // its button two units to the right at x = -1.
            FreeBox task = add<FreeBox>(names[i], -3, 3 - 1.5f * i, c);
            task.freeKeyString = keys[i];
            task.freeClickButton = add<Button>(names[i] + "Button", -1, 3 - 1.5f * i, task.transform);
            // A four-element array is built each pass and one method is picked by i. All four
            // delegates are bound to the same task, so only the picked one is wired and it targets
            // this FreeBox.
            task.freeClickButton.onClick = new System.Action[] { task.ClickFacebookShare, task.ClickLikeFacebookPage, task.ClickFollowGooglePlus, task.ClickRate }[i];
            h.freeboxs[i] = task.gameObject;
        }
        // rateBox is the same object as freeboxs[3], not a copy.
        h.rateBox = h.freeboxs[3];

        FreeVideoBox video = add<FreeVideoBox>("VideoBox", -3, -3, c);
        video.clickButton = add<Button>("VideoButton", -1, -3, video.transform);
        video.clickButton.onClick = video.ClickFreeVideo;
        video.labelTxt0 = text("VideoLabel", video.clickButton.transform, "FREE");
        // Both labels hold "FREE".
        video.labelTxt1 = text("VideoLabelShadow", video.clickButton.transform, "FREE");
        h.freeboxs[4] = video.gameObject;

        LuckyWheelUI wheel = add<LuckyWheelUI>("LuckyWheelPanel", 3, 0, c, false);
        Transform w = wheel.transform;
        wheel.maxSpeed = 150;
        wheel.wheel = obj("Wheel", 3, 0, w);
        string[] gifts = { "coin", "rocks/rock0", "rocks/rock1", "coin", "rocks/rock2", "gem", "rocks/rock3", "rocks/rock2" };
        // Box i sits at x = 3 + around[i] and y = around[(i + 2) % 8]. Box 0 is at (3, 2), box 1
        // at (4.4, 1.4), box 2 at (5, 0), box 4 at (3, -2) and box 6 at (1, 0), a ring of radius 2
        // about the wheel at (3, 0).
        float[] around = { 0, 1.4f, 2, 1.4f, 0, -1.4f, -2, -1.4f };  // boxes clockwise from the top
        wheel.boxes = new Image[8];
        for (int i = 0; i < 8; i++)
        {
            wheel.boxes[i] = add<Image>("WheelBox" + i, 3 + around[i], around[(i + 2) % 8], wheel.wheel.transform);
            // gifts is parallel to the boxes. "coin" appears at 0 and 3 and "rocks/rock2" at 4 and
            // 7, so two boxes can show the same gift.
            wheel.boxes[i].sprite = new Sprite(gifts[i], new Vector2(1, 1));
        }
        // The pointer stands at y 2.5, just above box 0 at the top of the ring.
        wheel.pointObject = obj("WheelPointer", 3, 2.5f, w);
        wheel.goButton = add<Button>("GoButton", 3, 0, w);
        wheel.goButton.onClick = wheel.ClickGo;
        wheel.rewardBox = obj("RewardBox", 3, 0, w, false);
        wheel.rewardIcon = add<Image>("RewardIcon", 3, 0, wheel.rewardBox.transform);
        wheel.rewardNumTxt = text("RewardAmount", wheel.rewardBox.transform);
        // The two sounds are plain AudioSources on their own children of the wheel panel, named as
        // the sounds they play.
        wheel.runWheelSound = add<AudioSource>("wheel run", 3, 0, w);
        wheel.stopWheelSound = add<AudioSource>("wheel stop", 3, 0, w);
        wheel.infoTxt = text("WheelInfo", w);
        // The wheel panel was made inactive, so slot 5 starts hidden while slots 0 to 4 start
        // shown.
        h.freeboxs[5] = wheel.gameObject;

        h.iapPanel = obj("IAPPanel", 0, 0, c, false);
        h.iapPanel.AddComponent<MyIAPManager>().messageUI = text("IAPMessage", h.iapPanel.transform);
    }
}
