/*
 * Drives the Game scene one frame at a time through Engine and checks what the scene shows and
 * what Engine reports. The helpers build inputs: shot places a tagged box, shoot adds one frame
 * per hit, touchPlayer moves an object onto the hero, restart reapplies SceneSetup values, and
 * playAgain reloads Game. Reads go back through the same world: shown and newest search
 * Engine.Live(), appeared counts creation lines in Engine.Reported, and life parses the LifeText
 * label. Each test starts a scene with World.start and then steers time with Engine.Run,
 * Engine.Frame or runUntil.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static World;

/// <summary>
/// The battle, played in the example's Game scene: waves, bosses, asteroids, gifts, shooting,
/// win and loss, the bars, the score screen, the boundary, the loader and the kill statistics.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Looked up again on every access, so after restart or a scene load it returns the current
    /// SceneSetup, not a reference kept from an earlier scene.
    /// </summary>
    static SceneSetup setup { get { return World.find<SceneSetup>(); } }

    static bool shown(string name)
    {
        // An object that exists but is inactive, or sits under an inactive parent, counts as not
        // shown.
        return Engine.Live().Any(g => g.name == name && g.activeInHierarchy);
    }

    static T newest<T>() where T : Component
    {
        // Takes the last match in Engine.Live()'s order, which the tests treat as the most
        // recently spawned one. Last with a predicate throws when no live object carries a T.
        return Engine.Live().Select(g => g.GetComponent<T>()).Last(c => c != null);
    }

    static int appeared(string name)
    {
        // The prefix includes "(Clone)", so appeared("EnemyShip0") does not also count EnemyShip1
        // clones. Every report since the log began is counted, including clones already destroyed.
        return Engine.Reported.Count(l => l.StartsWith("+ " + name + "(Clone)"));
    }

    static int life()
    {
        // LifeText reads like "70 / 100", so the first space-separated token, 70, is the current
        // life.
        return int.Parse(txt("LifeText").Split(' ')[0]);
    }

    static EnemyShip[] waveShips()
    {
        // Free ships are also EnemyShips, but they fly on their own timer, so they are left out of
        // a wave's count.
        return Engine.Live().Select(g => g.GetComponent<EnemyShip>()).Where(s => s != null && !(s is EnemyFreeShip)).ToArray();
    }

    // A shot of the player's (a small box with a bullet's tag) hits what it overlaps in the next frame.
    static void shot(Vector3 at)
    {
        // The shot has only a tag and a collider, with no script or body of its own.
        GameObject g = new GameObject("Shot");
        g.tag = "weapon_bullet";
        g.AddComponent<Collider2D>().size = new Vector2(0.4f, 0.2f);
        g.transform.position = at;
    }

    static void shoot(Component target, int times = 1)
    {
        // Each shot gets its own frame, so one hit is handled before the next box is placed.
        // Callers pass life / 10 as the number of hits that removes a ship.
        for (int i = 0; i < times; i++)
        {
            shot(target.transform.position);
            Engine.Frame();
        }
    }

    static void touchPlayer(Component c)
    {
        // The overlap is handled in the single frame that follows.
        c.transform.position = Player.getInstance().transform.position;
        Engine.Frame();
    }

    // Restarts the stage with other setup values.
    static void restart(Action<SceneSetup> change)
    {
        // Stops the pending invokes of the running stage first, so the timers from the first start
        // do not run alongside the ones the new values schedule.
        setup.CancelInvoke();
        change(setup);
        setup.startScene();
    }

    static void runUntil(Func<bool> done, float seconds)
    {
        // done() is checked before each frame, so a condition that already holds runs no frames.
        // When the budget of seconds / frameTime frames runs out, the loop simply stops, and the
        // caller's next assertion reports the failure.
        for (int i = 0; i < seconds / Engine.frameTime && !done(); i++) Engine.Frame();
    }

    // The next game, with what the hero gained kept.
    static void playAgain()
    {
        // The tests read the new scene's labels only after this frame.
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    [Fact]
    public void wavesComeInListOrderInTheirFormationsAndLoop()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();   // the player holds fire
        Vector3[][] slots =
        {
            new[] { new Vector3(0, 4.2f, 0), new Vector3(2, -4.2f, 0) },     // type 0: columns of 7 from x 0
            new[] { new Vector3(2, 4.2f, 0), new Vector3(4, -4.2f, 0) },     // type 2: columns of 7 from x 2
            new[] { new Vector3(0, 2.8f, 0), new Vector3(2, -2.8f, 0) },     // type 9: columns of 5
            new[] { new Vector3(0, 4.2f, 0), new Vector3(2, -4.2f, 0) },     // back to type 0
        };
        // sizes and bigShips run parallel to slots: wave w should hold sizes[w] ships, bigShips[w]
        // of them EnemyShip2 clones. 14 is two columns of 7, and 10 is two columns of 5.
        int[] sizes = { 14, 14, 10, 14 };
        int[] bigShips = { 0, 2, 0, 0 };
        for (int w = 0; w < 4; w++)
        {
            // Waits for the wave to be complete, then two more seconds, so the slot positions are
            // compared only once all ships have stopped.
            runUntil(() => waveShips().Length == sizes[w], 10);
            Engine.Run(2);   // the last ship reaches its slot
            EnemyShip[] ships = waveShips();
            Assert.Equal(sizes[w], ships.Length);
            Assert.Equal(bigShips[w], ships.Count(s => s.name == "EnemyShip2(Clone)"));
            foreach (Vector3 slot in slots[w]) Assert.Contains(ships, s => s.transform.position == slot);
            // Every ship is killed, because the next wave only starts after the last one dies.
            foreach (EnemyShip s in ships) shoot(s, s.life / 10);
            Assert.Empty(waveShips());
        }
        // Four wave objects removed means the fourth wave, type 0 again, came from the list
        // looping back.
        Assert.Equal(4, Engine.Reported.Count(l => l == "- EnemyWave(Clone)"));
    }

    [Fact]
    public void theNextWaveWaitsForTheLastShipOfTheWave()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        runUntil(() => waveShips().Length == 14, 10);
        Engine.Run(2);
        // One ship is kept alive. Five seconds with no new wave shows the wait, and once that ship
        // is shot a new wave has ships within 4.1 s.
        EnemyShip last = waveShips()[0];
        foreach (EnemyShip s in waveShips().Skip(1)) shoot(s, s.life / 10);
        Engine.Run(5);   // longer than the delay between waves
        Assert.Equal(new[] { last }, waveShips());
        shoot(last);
        Engine.Run(4.1f);
        Assert.NotEmpty(waveShips());
    }

    [Fact]
    public void waveShipsComeOneEachSetupInterval()
    {
        World.start("Game");
        Engine.Run(2.95f);
        Assert.Equal(4, appeared("EnemyShip0"));   // 2.0, 2.3, 2.6, 2.9
        // At one ship every 0.3 s from 2.0 s, the last spawn before 6.0 s is at 2.0 + 0.3 × 13 =
        // 5.9, so 14 ships: twelve EnemyShip0 and two EnemyShip1.
        Engine.Run(3.05f);
        Assert.Equal(12, appeared("EnemyShip0"));
        Assert.Equal(2, appeared("EnemyShip1"));
    }

    [Fact]
    public void bossComesAfterAWarningAndItsDeathWinsBossMode()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        // Just past 30 s the warning is up, and five seconds later it is gone and the boss is
        // present.
        Engine.Run(30.1f);
        Assert.True(shown("WarningPanel"));
        Engine.Run(5);
        Assert.False(shown("WarningPanel"));
        Boss boss = World.find<Boss>();
        Assert.True(World.saw("sound moon cut"));
        Assert.True(shown("BossBar"));
        shoot(boss);
        // One hit leaves the life bar at 0.97 of its width.
        Assert.Equal(0.97f, PowerManager.instance.bossLife.transform.localScale.x, 2);
        while (boss) shoot(boss);
        Engine.Frame();
        Assert.False(shown("BossBar"));
        Assert.Equal("NHIỆM VỤ HOÀN THÀNH!", txt("ScoreTitle"));
        Assert.Equal(1, PlayerStatistic.killBossCount);
        // Beating stage 0 raises the furthest stage reached to 1.
        Assert.Equal(1, Config.maxLevel);
    }

    [Fact]
    public void aHitAsTheBossAppearsCountsAgainstItsFullLife()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        // With no show-up delay, the shot placed at 4.9 s on the right edge of the view at y 0
        // sits where the boss enters. The bar's 0.97 matches a plain hit, so the hit was taken
        // from full life.
        restart(s => s.bossShowupDelays = new float[] { 0 });
        Engine.Run(4.9f);
        shot(new Vector3(Config.vBottomRight.x, 0, 0));   // where the boss enters
        runUntil(() => World.find<Boss>() != null, 1);
        Assert.Equal(0.97f, PowerManager.instance.bossLife.transform.localScale.x, 2);
    }

    [Fact]
    public void bossesEnterInListOrderAndBossModeWaitsForTheLast()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        GameObject second = Engine.Prefab("Boss1");
        second.AddComponent<Collider2D>().size = new Vector2(2, 2);
        second.AddComponent<Boss>().life = 10;
        // The new boss is added as entry 1 of the loader's list, so bossIndexes can refer to it by
        // that index.
        BossLoader.instance.bossPrefabs = new[] { BossLoader.instance.bossPrefabs[0], second.GetComponent<Boss>() };
        // Entry 1 (life 10) comes first and Boss0 second, at level 1.
        restart(s => { s.bossIndexes = new[] { 1, 0 }; s.bossShowupDelays = new float[] { 1, 5 }; s.bossLevels = new[] { 0, 1 }; });
        Engine.Run(6.1f);
        Assert.Equal("bossavatar/bossavatar2", PowerManager.instance.bossLifeIcon.sprite.name);
        // A life of 10 falls to a single shot. The game must still go on, because the list holds
        // one more boss.
        shoot(World.find<Boss>());
        Engine.Run(1);
        Assert.True(Config.isPlayingGame());   // the second boss is still to come
        runUntil(() => World.find<Boss>() != null, 5);
        Boss last = World.find<Boss>();
        Assert.Equal("Boss0(Clone)", last.name);
        Assert.Equal(400, last.life);   // level 1
        while (last) shoot(last);
        Engine.Frame();
        Assert.Equal("NHIỆM VỤ HOÀN THÀNH!", txt("ScoreTitle"));
        // Both bosses count toward the kill statistic.
        Assert.Equal(2, PlayerStatistic.killBossCount);
    }

    [Fact]
    public void asteroidsAndFreeShipsComeOnTheirTimersCanBeShotAndHurt()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        Engine.Run(3);
        EnemyBulletController top = newest<EnemyBulletController>();
        // The object spawned by 3 s enters right of x 8 in the upper half, and the one by 5 s
        // enters in the lower half.
        Assert.True(top.transform.position.x > 8 && top.transform.position.y >= 0);
        shoot(top, top.life / 10);
        Assert.True(top == null);
        Engine.Run(2);
        EnemyBulletController bottom = newest<EnemyBulletController>();
        Assert.True(bottom.transform.position.y <= 0);
        touchPlayer(bottom);
        // Touching the hero subtracts the object's power from the starting life of 100.
        Assert.Equal((100 - bottom.power) + " / 100", txt("LifeText"));
        Engine.Run(5);
        EnemyFreeShip ship = newest<EnemyFreeShip>();
        Assert.True(ship.transform.position.x > 8);
        // Two hits destroy a free ship, and the kill pays one coin.
        shoot(ship, 2);
        Assert.True(ship == null);
        Assert.Equal("1", txt("CoinText"));
        Engine.Run(8);
        int before = life();
        touchPlayer(newest<EnemyFreeShip>());
        // A free ship touching the hero costs 10 life.
        Assert.Equal(before - 10, life());
    }

    [Fact]
    public void noMoreFreeShipsThanTheSetupAllowsFlyAtOnce()
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        // Free ships start at 0.1 s and repeat every 0.5 s, with waves pushed back to 100 s.
        // Within 2 s that schedule ticks four times, yet only two ships appear. Killing one lets
        // the next tick add a third.
        restart(s => { s.freeshipStartTime = 0.1f; s.freeshipRepeatRate = 0.5f; s.enemyWaveFirstStartTime = 100; });
        Engine.Run(2);
        Assert.Equal(2, appeared("FreeShip"));
        shoot(newest<EnemyFreeShip>(), 2);
        Engine.Run(0.5f);
        Assert.Equal(3, appeared("FreeShip"));
    }

    [Fact]
    public void giftBoxesComeOnScheduleAndAPickupRefillsLife()
    {
        World.start("Game");
        // Life is lowered to 40 so that the refill from the life gift shows.
        PowerManager.instance.decreaseLife(60);
        Engine.Run(7.9f);
        // Counted just before 8 s, so any lucky gifts that came earlier do not disturb the check.
        int gifts = appeared("GiftBox");
        Engine.Run(0.2f);
        Assert.Equal(gifts + 1, appeared("GiftBox"));   // the power gift at 8 s
        Engine.Run(5.9f);
        // The gift that comes around 14 s plays the life animation. Picking it up takes life from
        // 40 back to the full 100.
        Assert.Equal("anim GiftBox(Clone) life", Engine.Reported.Last(l => l.StartsWith("anim")));
        touchPlayer(newest<BoxGift>());
        Assert.Equal("100 / 100", txt("LifeText"));
        Engine.Run(6);
        Assert.Equal("anim GiftBox(Clone) weapon", Engine.Reported.Last(l => l.StartsWith("anim")));
    }

    [Theory]
    [InlineData(0, 3)]    // a gift on every tick
    [InlineData(-1, 0)]   // lucky gifts off
    public void luckyGiftsFollowTheirChance(int maxIndex, int gifts)
    {
        World.start("Game");
        Player.getInstance().CancelInvoke();
        // With a repeat rate of 1, the 3.1 s run covers three ticks. A max index of 0 yields a
        // gift on each tick, and -1 yields none.
        restart(s => { s.luckyGiftMaxIndex = maxIndex; s.luckyGiftRepeatRate = 1; });
        Engine.Run(3.1f);
        Assert.Equal(gifts, appeared("GiftBox"));
    }

    [Fact]
    public void giftPickupsRefillPowerAndLifeAndRaiseTheWeapon()
    {
        World.start("Game");
        WeaponManager.instance.setHeroLevel(5);   // 400 power, 200 life
        playAgain();
        // Both bars drop to 50: 400 - 350 for power and 200 - 150 for life.
        PowerManager.instance.decreasePower(350);
        PowerManager.instance.decreaseLife(150);
        GiftBoxLoader.instance.loadPower();
        touchPlayer(newest<BoxGift>());
        // The power gift adds 100, giving 50 + 100 = 150.
        Assert.Equal("150 / 400", txt("PowerText"));
        GiftBoxLoader.instance.loadHealth();
        touchPlayer(newest<BoxGift>());
        Assert.Equal("150 / 200", txt("LifeText"));
        GiftBoxLoader.instance.loadWeapon();
        touchPlayer(newest<BoxGift>());
        // The weapon gift raises the bullet speed one level, from 8 to 16. The next test shows 8
        // more per level.
        Assert.Equal(16, bulletSpeed());
        Assert.True(World.saw("sound got gift") && World.saw("show PowerUpEffect"));
    }

    // The speed of the player's next bullet once it flies.
    static float bulletSpeed()
    {
        // The wait lets the hero fire a fresh bullet, and the frame gives it its velocity. The x
        // component is its speed, since the bullets fly right.
        Engine.Run(0.3f);
        Engine.Frame();
        return newest<BulletController>().GetComponent<Rigidbody2D>().velocity.x;
    }

    [Fact]
    public void bulletsFlyAtTheSpeedOfTheirLevelAndGoPastTheScreen()
    {
        World.start("Game");
        Assert.Equal(8, bulletSpeed());
        BulletController first = newest<BulletController>();
        Player.getInstance().upgradeWeapon();
        Player.getInstance().upgradeWeapon();
        // Two upgrades take 8 to 24, which is 8 per level.
        Assert.Equal(24, bulletSpeed());
        float lastX = 0;
        while (first)
        {
            lastX = first.transform.position.x;
            Engine.Frame();
        }
        // The first bullet's last x before removal lies within 0.2 past the view's right edge, so
        // it is removed just after it leaves the view.
        Assert.InRange(lastX, Config.vBottomRight.x, Config.vBottomRight.x + 0.2f);
    }

    [Fact]
    public void survivingTheTimeWinsWithTheTimerShown()
    {
        World.start("Game");
        restart(s => { s.winType = 1; s.winSurvivalTime = 5; });
        setup.CancelInvoke("showWinSurvival");   // the timer's own win, at exactly its time
        Assert.True(shown("TimeText"));
        // At 4.9 s the timer shows 00:04 and play goes on. At 5.1 s it shows 00:05 and the game is
        // won.
        Engine.Run(4.9f);
        Assert.Equal("00:04", txt("TimeText"));
        Assert.True(Config.isPlayingGame());
        Engine.Run(0.2f);
        Assert.Equal("00:05", txt("TimeText"));
        Assert.Equal("NHIỆM VỤ HOÀN THÀNH!", txt("ScoreTitle"));
        Assert.Equal(1, Config.maxLevel);
        GameManager.instance.endGame(true);   // a second end pays nothing
        Assert.Equal(ScoreManager.instance.getCoinCount(), Config.getTotalCoin());
    }

    [Fact]
    public void theKillTargetWinsOnItsLastKill()
    {
        World.start("Game");
        restart(s => { s.winType = 2; s.winKillingEnemyNumber = 3; });
        // The label is rich text: kills, then the target wrapped in a red color tag.
        Assert.Equal("0/<color=red>3</color>", txt("EnemyText"));
        // Two kills leave the game running, and the third ends it with a win.
        runUntil(() => ScoreManager.instance.getEnemyCount() == 2, 10);
        Assert.True(Config.isPlayingGame());
        runUntil(() => !Config.isPlayingGame(), 10);
        Assert.Equal("3/<color=red>3</color>", txt("EnemyText"));
        Assert.Equal("NHIỆM VỤ HOÀN THÀNH!", txt("ScoreTitle"));
        Assert.Equal(ScoreManager.instance.getCoinCount(), Config.getTotalCoin());   // the last kill's coins too
    }

    [Fact]
    public void damageEqualToLifeLeavesZeroAndMoreLosesTheGame()
    {
        World.start("Game");
        // decreaseLife returns true while life covers the damage. Exactly 100 of 100 leaves 0 and
        // play continues, while one more point returns false and ends the game.
        Assert.True(PowerManager.instance.decreaseLife(100));
        Assert.Equal("0 / 100", txt("LifeText"));
        Assert.True(Config.isPlayingGame());
        Assert.False(PowerManager.instance.decreaseLife(1));
        Assert.True(Config.isEndGame());
        Assert.Equal("NHIỆM VỤ THẤT BẠI!", txt("ScoreTitle"));
        // The loss screen offers replay only, with no next button and no stars.
        Assert.True(shown("ReplayButton") && !shown("NextButton") && !shown("Stars"));
        Assert.Equal(0, Config.maxLevel);
    }

    [Fact]
    public void barsShowSpendingDamageAndTheAutoRestore()
    {
        World.start("Game");
        Assert.Equal("200 / 200", txt("PowerText"));
        Assert.False(shown("BossBar"));
        Assert.True(PowerManager.instance.decreasePower(150));
        Assert.Equal("50 / 200", txt("PowerText"));
        Button[] skills = GameManager.instance.skillButtons;
        // With 50 power left, the first skill button can be used and the second cannot.
        Assert.True(skills[0].interactable && !skills[1].interactable);
        Engine.Run(1.1f);
        // After 1.1 s one point has come back, so the base restore rate is one point a second.
        Assert.Equal("51 / 200", txt("PowerText"));
        PowerManager.instance.decreaseLife(30);
        Assert.Equal("70 / 100", txt("LifeText"));
        // The life line's width follows the life ratio: 70 / 100 = 0.7.
        Assert.Equal(0.7f, PowerManager.instance.lifeLine.transform.localScale.x, 3);
        Assert.True(shown("HurtEffect"));
    }

    [Fact]
    public void powerIsSpentOnlyWhenCoveredAndRefillsStopAtTheMax()
    {
        World.start("Game");
        PowerManager pm = PowerManager.instance;
        // 201 is more than the 200 held, so nothing is spent and false is returned.
        Assert.False(pm.decreasePower(201));
        Assert.Equal("200 / 200", txt("PowerText"));
        pm.decreasePower(60);
        pm.refillPower(100);
        // 140 + 100 is capped at the maximum of 200. The life refill is capped the same way, at
        // 100.
        Assert.Equal("200 / 200", txt("PowerText"));
        pm.decreaseLife(10);
        pm.refillLife(100);
        Assert.Equal("100 / 100", txt("LifeText"));
        WeaponManager.instance.setPowerRestoreLevel(4);   // 5 a second
        playAgain();
        PowerManager.instance.decreasePower(2);
        // 198 plus five points over 1.1 s is capped at 200.
        Engine.Run(1.1f);
        Assert.Equal("200 / 200", txt("PowerText"));
    }

    [Fact]
    public void scoreScreenCountsUpAndSavesTheWin()
    {
        World.start("Game");
        ScoreManager.instance.increaseCoin(25);
        ScoreManager.instance.increaseEnemy(2);
        GameManager.instance.endGame(true);
        // The score screen counts its numbers up over time, so the wait comes before the labels
        // are read.
        Engine.Run(3.5f);
        Assert.Equal("2", txt("Kills"));
        Assert.Equal("30", txt("Bonus"));   // two stars on stage 0: 2 * 15
        Assert.Equal("25", txt("Coins"));
        // 25 coins earned plus the 30 bonus makes 55. The label carries a leading space.
        Assert.Equal(" 55", txt("TotalCoins"));
        Assert.Equal(" 29", txt("Experience"));   // 2 * 2 + 25
        Assert.True(shown("Star2") && !shown("Star3"));
        Assert.Equal(55, Config.getTotalCoin());
        // The first three reward boxes offer 4, 3 and 6.
        Assert.Equal(new[] { "4", "3", "6" }, ScoreManager.instance.rewardedBoxes.Take(3).Select(b => b.amountTxt.text));
        Assert.True(World.saw("log ads interstitial"));
    }

    [Theory]
    [InlineData(true, 2, 105, 140)]    // (3 + 2) * 15 + 10 * 3; 10 * 2 + 3 * 20 + 60
    [InlineData(false, 0, 30, 80)]     // 10 * 3; 10 * 2 + 60
    public void starsBonusAndExperienceFollowStageAndResult(bool win, int stars, int bonus, int exp)
    {
        World.start("Game");
        // Stage 3 changes both the star lines and the bonus factors used in the data rows.
        Config.currentScene = 3;
        ScoreManager.instance.increaseCoin(60);   // on the 3-star line of stage 3: 2 stars
        ScoreManager.instance.increaseEnemy(10);
        GameManager.instance.endGame(win);
        Engine.Run(4);
        // Counts the star objects that are shown, leaving out the Stars group object itself.
        Assert.Equal(stars, Engine.Live().Count(g => g.name.StartsWith("Star") && g.activeInHierarchy && g.name != "Stars"));
        Assert.Equal(bonus.ToString(), txt("Bonus"));
        Assert.Equal(exp, Config.getExp());
        // The saved total is the game's 60 coins plus the stage bonus.
        Assert.Equal(60 + bonus, Config.getTotalCoin());
    }

    [Fact]
    public void everySecondPlayAfterTheSecondOffersTheGiftBoxUntilRated()
    {
        World.start("Game");
        // Two extra plays bring the count to where ending the game offers the gift box panel
        // instead of an interstitial ad.
        Config.addNumOfPlay();
        Config.addNumOfPlay();
        GameManager.instance.endGame(false);
        Engine.Run(2);
        Assert.True(shown("GiftBoxPanel"));
        Assert.False(World.saw("log ads interstitial"));
        SceneManager.LoadScene("FreeCoin");
        Engine.Frame();
        // After rating, the panel is no longer offered, and the interstitial ad runs at the end of
        // the game.
        World.find<FreeCoinEventHandler>().ClickRate();
        Config.addNumOfPlay();
        playAgain();   // the fifth play
        GameManager.instance.endGame(false);
        Engine.Run(2);
        Assert.False(shown("GiftBoxPanel"));
        Assert.True(World.saw("log ads interstitial"));
    }

    [Fact]
    public void nextGoesOnToTheNextStageAndReplayKeepsIt()
    {
        World.start("Game");
        GameManager.instance.endGame(true);
        GameManager.instance.ClickNext();
        Engine.Frame();
        Assert.Equal("Upgrade", scene());
        UpgradeCanvasHandler.instance.ClickFight();
        Engine.Frame();
        Assert.Equal("Game", scene());
        // A loss followed by Replay stays on stage 1. The win that follows is scored as stage 1
        // and raises the furthest stage to 2.
        GameManager.instance.endGame(false);
        Engine.Run(2);
        GameManager.instance.ClickReplay();
        UpgradeCanvasHandler.instance.ClickFight();
        Engine.Frame();
        GameManager.instance.endGame(true);
        Engine.Run(2);
        Assert.Equal("30", txt("Bonus"));   // stage 1, one star: (1 + 1) * 15
        Assert.Equal(" 20", txt("Experience"));   // 1 * 20
        Assert.Equal(2, Config.maxLevel);
    }

    [Fact]
    public void theBoundaryCoversTheViewAndRemovesWhatLeaves()
    {
        World.start("Game");
        Vector3 scale = World.find<BoundaryController>().transform.localScale;
        // The width is the view height of 10 times the 1920 by 1080 aspect, about 17.78.
        Assert.Equal(10f * 1920 / 1080, scale.x, 3);
        Assert.Equal(10f, scale.y, 3);
        ScoreManager.instance.showCoins(new Vector3(0, 4, 0));   // a coin flies up and has no script
        Engine.Run(0.3f);
        // The coin is removed between 0.3 s and 0.5 s, once it has left the boundary.
        Assert.False(World.saw("- Coin(Clone)"));
        Engine.Run(0.2f);
        Assert.True(World.saw("- Coin(Clone)"));
        GiftBoxLoader.instance.loadPower();   // drifts left across the view
        BoxGift gift = newest<BoxGift>();
        Engine.Run(12);
        Assert.True(gift == null);
    }

    [Fact]
    public void heroLevelAndMagicItemsSetTheBarsOfTheNextGame()
    {
        World.start("Game");
        // Item 2 scales power and item 0 scales life, as the expected bars show.
        WeaponManager.setMagicItemLevel(2, 15);
        WeaponManager.setMagicItemLevel(0, 10);
        WeaponManager.instance.setHeroLevel(1);
        playAgain();
        Assert.Equal("276 / 276", txt("PowerText"));   // 240 + 15 %
        Assert.Equal("132 / 132", txt("LifeText"));    // 120 + 10 %
    }

    [Fact]
    public void theLoaderKeepsOneOfEachManagerAcrossScenes()
    {
        World.start("Game");
        playAgain();
        foreach (string name in new[] { "Loader", "WeaponManager(Clone)", "SoundManager(Clone)" })
            Assert.Single(Engine.Live(), g => g.name == name);
        GameManager.instance.endGame(true);
        Engine.Run(3);
        // The kept sound manager still reports the coin sound on the score screen.
        Assert.True(World.saw("sound collect gold"));
    }

    [Fact]
    public void killsAddUpOverGames()
    {
        World.start("Game");
        // The hero fires on its own for four seconds and kills some ships.
        Engine.Run(4);
        int kills = ScoreManager.instance.getEnemyCount();
        Assert.True(kills > 0);
        GameManager.instance.endGame(false);
        playAgain();
        ScoreManager.instance.increaseEnemy(2);
        GameManager.instance.endGame(true);
        // The saved statistic adds this game's 2 kills to the ones from the earlier game.
        Assert.Equal(kills + 2, SecurePlayerPrefs.GetInt("stats_enemy_count", 0));
    }
}
