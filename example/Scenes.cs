/*
 * Registers the three scene builders by name and supplies the helpers that make objects,
 * components, texts and prefabs. Each builder starts with common(), which adds the camera, Lang,
 * the sound and weapon prefabs and the Loader that holds them. buildGame then lays out the battle:
 * player, bullet, enemy loaders and their prefabs, HUD bars, score panel and a GameManager fed by
 * a SceneSetup. Many arrays here are read in parallel by index, so their lengths must agree.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the game loads, built as a scene file would hold them: objects, prefabs and the
/// values set in the inspector. Other scene names load empty.
/// </summary>
public static partial class Scenes
{
    public static void register()
    {
        // Only these three names have builders; register must run before any of them is loaded, as
        // Main does.
        Engine.RegisterScene("Game", buildGame);
        Engine.RegisterScene("Upgrade", buildUpgrade);
        Engine.RegisterScene("FreeCoin", buildFreeCoin);
    }

    // ---- pieces every scene uses

    public static GameObject obj(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // The position is set in world terms before parenting, always with z 0.
        g.transform.position = new Vector3(x, y, 0);
        if (parent != null) g.transform.SetParent(parent);
        // Deactivation comes after parenting, and the object stays inactive whatever its parent
        // does.
        if (!active) g.SetActive(false);
        return g;
    }

    public static T add<T>(string name, float x = 0, float y = 0, Transform parent = null, bool active = true) where T : Component
    {
        // The component is returned, so callers reach the object through .gameObject.
        return obj(name, x, y, parent, active).AddComponent<T>();
    }

    public static Text text(string name, Transform parent, string value = "")
    {
        // Texts are always active, at (0, 0), under the given parent; callers that want one hidden
        // call SetActive(false) afterwards.
        Text t = add<Text>(name, 0, 0, parent);
        t.text = value;
        return t;
    }

    public static GameObject prefab(string name, string tag = "Untagged")
    {
        GameObject g = Engine.Prefab(name);
        // The tag defaults to "Untagged"; mover passes "weapon_bullet" for the bullet.
        g.tag = tag;
        return g;
    }

    // A prefab that moves and can be hit and leave the view (2D box).
    static GameObject mover(string name, float w, float h, string tag = "Untagged")
    {
        GameObject g = prefab(name, tag);
        g.AddComponent<Rigidbody2D>();
        // The body comes first, then a box collider sized w by h.
        g.AddComponent<Collider2D>().size = new Vector2(w, h);
        return g;
    }

    static T child<T>(GameObject parentPrefab, string name) where T : Component
    {
        GameObject g = Engine.Prefab(name);
        // The part is parented under the prefab so it belongs to it, and unlike prefab() no tag is
        // set.
        g.transform.SetParent(parentPrefab.transform);
        return g.AddComponent<T>();
    }

    static int[] table(int start, int step)
    {
        // Entry i is start + step·i for i from 0 to Config.maxTransformSupported. For example,
        // table(200, 40) gives 200, 240, 280 and so on.
        int[] t = new int[Config.maxTransformSupported + 1];
        for (int i = 0; i < t.Length; i++) t[i] = start + step * i;
        return t;
    }

    // Camera, texts, and the Loader with its SoundManager and WeaponManager prefabs.
    static void common()
    {
        add<Camera>("Main Camera").orthographicSize = 5;
        add<Lang>("Lang");

        GameObject soundPrefab = prefab("SoundManager");
        SoundManager sm = soundPrefab.AddComponent<SoundManager>();
        // Each sound is its own child AudioSource of the SoundManager prefab, named as the sound
        // it plays.
        sm.touchSound = child<AudioSource>(soundPrefab, "touch");
        sm.landSound = child<AudioSource>(soundPrefab, "land");
        sm.coinSound = child<AudioSource>(soundPrefab, "coin");
        sm.collectDiamondSound = child<AudioSource>(soundPrefab, "collect diamond");
        sm.collectGoldSound = child<AudioSource>(soundPrefab, "collect gold");
        sm.catchedDiamondSound = child<AudioSource>(soundPrefab, "catched diamond");
        sm.enemyTouchSound = child<AudioSource>(soundPrefab, "enemy touch");
        sm.exploiseSound = child<AudioSource>(soundPrefab, "explosion");
        sm.gotGiftSound = child<AudioSource>(soundPrefab, "got gift");
        sm.metalHitSound = child<AudioSource>(soundPrefab, "metal hit");
        sm.moonCutSound = child<AudioSource>(soundPrefab, "moon cut");
        // dartSounds holds just one source.
        sm.dartSounds = new AudioSource[] { child<AudioSource>(soundPrefab, "dart") };

        WeaponManager wm = prefab("WeaponManager").AddComponent<WeaponManager>();
        // Index h of playerNames matches hero h, whose skills are named in the matching
        // heroNSkillNames array.
        wm.playerNames = new string[] { "SPACE Z WARRIOR", "THE DARK HERO", "UNIVERSAL MACHINE", "KING OF DESTRUCTION" };
        wm.hero0SkillNames = new string[] { "Blaster", "Spin", "Thrust", "Nova" };
        wm.hero1SkillNames = new string[] { "Dark Blade", "Shadow", "Rift", "Eclipse" };
        wm.hero2SkillNames = new string[] { "Cannon", "Drill", "Orbit", "Core" };
        wm.hero3SkillNames = new string[] { "Hammer", "Quake", "Storm", "Doom" };
        wm.playerDefinesPrefabs = new PlayerDefinition[4];
        for (int h = 0; h < 4; h++)
        {
            PlayerDefinition d = prefab("Hero" + h).AddComponent<PlayerDefinition>();
            // Stats depend on h only in their first entry. Hero 2 has power 240, 280, … and health
            // 120, 140, …, while skill powers, limits and prices are the same for all four heroes.
            d.heroPowers = table(200 + 20 * h, 40);
            d.heroHealths = table(100 + 10 * h, 20);
            d.swordPowers = table(10 + h, 5);
            d.skill1Powers = table(20, 10);
            d.skill2Powers = table(30, 10);
            d.skill3Powers = table(40, 10);
            d.skill3Limits = table(3, 1);
            d.skill4Powers = table(50, 10);
            // Prices rise by a fixed step: a hero costs 500 at index 0 and 1000 at index 1.
            d.priceHeros = table(500, 500);
            d.priceSwords = table(100, 100);
            d.priceSkill1s = table(150, 100);
            d.priceSkill2s = table(200, 100);
            d.priceSkill3s = table(250, 100);
            d.priceSkill4s = table(300, 100);
            d.EUUpgrades = table(10, 10);
            wm.playerDefinesPrefabs[h] = d;
        }

        // Loader is added last, after both prefabs it points to exist.
        Loader loader = add<Loader>("Loader");
        loader.soundPrefrab = sm;
        loader.weaponManagerPrefab = wm;
    }

    // ---- the battle

    static void buildGame()
    {
        common();

        Sprite view = new Sprite("boundary", new Vector2(1, 1));
        GameObject boundary = obj("Boundary");
        boundary.AddComponent<SpriteRenderer>().sprite = view;
        // The boundary collider gets no explicit size, unlike the movers.
        boundary.AddComponent<Collider2D>();
        boundary.AddComponent<BoundaryController>();

        GameObject bg = obj("Background");
        // The renderer sits on the same object, and setBackground swaps its sprite.
        bg.AddComponent<BackGround>().spriteRenderer = bg.AddComponent<SpriteRenderer>();

        // player and its bullet (a weapon tag longer than 7 characters)
        GameObject bullet = mover("Bullet", 0.4f, 8f, "weapon_bullet");
        bullet.AddComponent<BulletController>().speed = 8;
        // The player is a live scene object at x -7, not a prefab. Its two effects are hidden
        // children.
        GameObject playerOb = obj("Player", -7, 0);
        playerOb.tag = "Player";
        playerOb.AddComponent<Collider2D>().size = new Vector2(1.2f, 0.8f);
        Player player = playerOb.AddComponent<Player>();
        player.bulletPrefab = bullet.GetComponent<BulletController>();
        player.fireInterval = 0.3f;
        player.powerUpEffect = obj("PowerUpEffect", -7, 0, playerOb.transform, false);
        player.hurtEffect = obj("HurtEffect", -7, 0, playerOb.transform, false);

        add<EffectManager>("EffectManager").bomp0Prefab = prefab("Explosion");

        // loaders and what they hold
        EnemyShipLoader shipLoader = add<EnemyShipLoader>("EnemyShipLoader");
        // Ship i has life 10, 20 or 30 and gives 1, 2 or 3 coins.
        shipLoader.shipPrefabs = new EnemyShip[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject ship = prefab("EnemyShip" + i);
            ship.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
            EnemyShip es = ship.AddComponent<EnemyShip>();
            es.life = 10 + 10 * i;
            es.coinNum = 1 + i;
            shipLoader.shipPrefabs[i] = es;
        }
        GameObject freeShip = mover("FreeShip", 0.8f, 0.8f);
        EnemyFreeShip efs = freeShip.AddComponent<EnemyFreeShip>();
        efs.speed = 2;
        efs.life = 20;
        // One free ship, at index 0, the only index freeshipStorageIndexs lists.
        add<FreeshipLoader>("FreeshipLoader").shipPrefabs = new EnemyFreeShip[] { efs };
        GameObject boss = prefab("Boss0");
        boss.AddComponent<Collider2D>().size = new Vector2(2, 2);
        boss.AddComponent<Boss>().life = 300;
        add<BossLoader>("BossLoader").bossPrefabs = new Boss[] { boss.GetComponent<Boss>() };
        AsterdroidLoader droidLoader = add<AsterdroidLoader>("AsterdroidLoader");
        // Asteroid 0 has speed 3, life 20 and power 10; asteroid 1 has speed 4, life 10 and power
        // 5. AsterdroidLoader picks droidPrefabs[_droidIndexs[k]], so every index given to it must
        // be 0 or 1.
        droidLoader.droidPrefabs = new EnemyBulletController[2];
        for (int i = 0; i < 2; i++)
        {
            EnemyBulletController droid = mover("Asteroid" + i, 0.7f, 0.7f).AddComponent<EnemyBulletController>();
            droid.speed = 3 + i;
            droid.life = 20 - 10 * i;
            droid.power = 10 - 5 * i;
            droidLoader.droidPrefabs[i] = droid;
        }
        GameObject gift = mover("GiftBox", 0.8f, 0.8f);
        gift.AddComponent<Animator>();
        gift.AddComponent<BoxGift>().speed = 2;
        add<GiftBoxLoader>("GiftBoxLoader").giftPrefab = gift.GetComponent<BoxGift>();

        // power and life bars
        GameObject hud = obj("HUD");
        // PowerManager and ScoreManager share the HUD object, and its children hold both managers'
        // bars and texts.
        PowerManager pm = hud.AddComponent<PowerManager>();
        pm.lifeLine = add<Image>("LifeLine", 0, 0, hud.transform);
        pm.powerLine = add<Image>("PowerLine", 0, 0, hud.transform);
        pm.lifeTxt = text("LifeText", hud.transform);
        pm.powerTxt = text("PowerText", hud.transform);
        pm.bossPowerUI = obj("BossBar", 0, 0, hud.transform);
        pm.bossLife = add<Image>("BossLife", 0, 0, pm.bossPowerUI.transform);
        pm.bossLifeBg = add<Image>("BossLifeBg", 0, 0, pm.bossPowerUI.transform);
        pm.bossLifeIcon = add<Image>("BossIcon", 0, 0, pm.bossPowerUI.transform);

        // score and the score panel
        ScoreManager sc = hud.AddComponent<ScoreManager>();
        GameObject coin = mover("Coin", 0.3f, 0.3f);
        // The upward speed of 3 is set on the coin prefab's own body.
        coin.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 3);
        sc.coinObject = coin;
        sc.txtCoin = text("CoinText", hud.transform, "0");
        sc.enemyCountUI = obj("EnemyCount", 0, 0, hud.transform);
        sc.txtEnemy = text("EnemyText", sc.enemyCountUI.transform);
        sc.timeTxt = text("TimeText", hud.transform);
        // The panel is stored and its transform taken in one step, to parent the panel's texts.
        Transform panel = (sc.scorePanel = obj("ScorePanel", 0, 0, hud.transform)).transform;
        sc.scoreTitleTxt = text("ScoreTitle", panel);
        sc.scoreKillTxt = text("Kills", panel);
        sc.bonusTxt = text("Bonus", panel);
        sc.scoreCoinTxt = text("Coins", panel);
        sc.scoreScoreTxt = text("TotalCoins", panel);
        sc.expTxt = text("Experience", panel);
        sc.nextBtn = obj("NextButton", 0, 0, panel);
        sc.replayBtn = obj("ReplayButton", 0, 0, panel);
        sc.starArea = obj("Stars", 0, 0, panel);
        sc.stars = new GameObject[3];
        // Stars are named Star1 to Star3 and all start hidden.
        for (int i = 0; i < 3; i++) sc.stars[i] = obj("Star" + (i + 1), 0, 0, sc.starArea.transform, false);
        sc.noticeImg = obj("Notice", 0, 0, panel, false);
        sc.giftBoxPanel = obj("GiftBoxPanel", 0, 0, panel, false);
        sc.rewardedBoxes = new URewardedBox[6];
        for (int i = 0; i < 6; i++)
        {
            // All six reward boxes start hidden, each with an active rock image and amount text.
            URewardedBox box = add<URewardedBox>("Reward" + i, 0, 0, panel, false);
            box.rockImg = add<Image>("Rock", 0, 0, box.transform);
            box.amountTxt = text("Amount", box.transform);
            sc.rewardedBoxes[i] = box;
        }

        // the game and its stage setup: three waves, asteroids, free ships, a boss, gifts
        GameObject gm = obj("GameManager");
        SceneSetup setup = gm.AddComponent<SceneSetup>();
        // Asteroid, free-ship, wave, boss and gift settings use indexes into the loaders' prefab
        // arrays above. asterdroidBothTimes is empty.
        setup.asterdroidStorageIndexs = new int[] { 0, 1 };
        setup.asterdroidTopTimes = new float[] { 3, 7 };
        setup.asterdroidBottomTimes = new float[] { 5, 7 };
        setup.asterdroidBothTimes = new float[0];
        setup.freeshipStorageIndexs = new int[] { 0 };
        setup.freeshipStartTime = 10;
        setup.freeshipRepeatRate = 8;
        // The three wave arrays run in parallel, one entry per wave, and ship indexes 0 to 2 match
        // the three ship prefabs.
        setup.enemyWaveTypeList = new int[] { 0, 2, 9 };
        setup.enemyWaveMaxList = new int[] { 14, 14, 10 };
        setup.enemyWaveShipIndexs = new int[] { 0, 1, 2 };
        setup.enemyWaveFirstStartTime = 2;
        setup.enemyWaveNextDelayTime = 4;
        setup.enemyWaveShowElementDelayTime = 0.3f;
        setup.bossIndexes = new int[] { 0 };
        setup.bossShowupDelays = new float[] { 30 };
        setup.bossLevels = new int[] { 0 };
        setup.giftDelayPowers = new float[] { 8 };
        setup.giftDelayHealths = new float[] { 14 };
        setup.giftDelayWeapons = new float[] { 20 };
        setup.winType = 0;
        // GameManager goes on the same object as its SceneSetup and gets it through scene.
        GameManager manager = gm.AddComponent<GameManager>();
        manager.scene = setup;
        manager.enemyWavePrefab = prefab("EnemyWave").AddComponent<EnemyWave0>();
        manager.warningPanel = obj("WarningPanel", 0, 0, hud.transform, false);
        text("Warning", manager.warningPanel.transform, "WARNING");
        manager.skillButtons = new Button[] { add<Button>("Skill1Button", 0, 0, hud.transform), add<Button>("Skill2Button", 0, 0, hud.transform) };
        // Costs pair with skillButtons by index: 50 for the first button and 150 for the second.
        manager.skillCosts = new int[] { 50, 150 };
    }
}
