/*
 * Checks the game's fixed rules: ordinal suffixes, how a bullet level changes speed and scale,
 * magic item values and upgrade prices, skill gem costs, per-hero levels and weapon powers, and
 * stage and battle rewards. Most tests start a fresh world and read WeaponManager.instance after
 * loading the Game scene, then compare returned numbers with fixed expectations.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the battle rests on: ordinal suffixes, bullet levels, hero data, prices and rewards.
/// </summary>
public class RulesTests
{
    /// <summary>
    /// The teens take th whatever their last digit, so 111, 12 and 113 end in th, while 101 ends in
    /// st and 23 in rd.
    /// </summary>
    [Theory]
    [InlineData(111, "111th")]
    [InlineData(12, "12th")]
    [InlineData(113, "113th")]
    [InlineData(101, "101st")]
    [InlineData(2, "2nd")]
    [InlineData(23, "23rd")]
    [InlineData(4, "4th")]
    public void ordinalSuffixes(int n, string shown)
    {
        Assert.Equal(shown, n.DisplayWithSuffix());
    }

    [Theory]
    [InlineData(typeof(BulletController1), 1, 12, 0.8f)]
    [InlineData(typeof(BulletController2), 1, 12, 0.8f)]
    [InlineData(typeof(BulletController3), 1, 12, 0.7f)]
    [InlineData(typeof(BulletController4), 2, 16, 0.8f)]
    [InlineData(typeof(BulletController5), 1, 12, 0.9f)]
    [InlineData(typeof(BulletController6), 2, 16, 0.7f)]
    [InlineData(typeof(BulletController7), 1, 12, 0.8f)]
    public void bulletLevelSetsSpeedAndScale(Type kind, int level, float speed, float scale)
    {
        World.start();
        GameObject g = new GameObject("Bullet");
        // AddComponent is generic, so reflection builds AddComponent for each bullet type passed
        // in as a runtime Type.
        var bullet = (BulletController)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kind).Invoke(g, null);
        // Speed starts at 8 so the result is fixed: level 1 expects 12 and level 2 expects 16 for
        // every bullet type, while the scale differs by type.
        bullet.speed = 8;
        bullet.setLevel(level);
        Assert.Equal(speed, bullet.speed);
        Assert.Equal(new Vector3(scale, scale, scale), g.transform.localScale);
    }

    [Fact]
    public void magicItemValuesAndPrices()
    {
        Assert.Equal(20, WeaponManager.getMagicItemVal(3, 4));
        Assert.Equal(7, WeaponManager.getMagicItemVal(1, 7));
        Assert.Equal(110, WeaponManager.getMagicItemUpgradePrice(0, 0));
        Assert.Equal(186, WeaponManager.getMagicItemUpgradePrice(0, 2));   // 185.9 rounds up
        Assert.Equal(506, WeaponManager.getMagicItemUpgradePrice(3, 3));   // 506.25 rounds down
        // A first argument of 9 expects a price of zero rather than a failure.
        Assert.Equal(0, WeaponManager.getMagicItemUpgradePrice(9, 1));
    }

    [Fact]
    public void skillGemsGrowWithTheSkillGroup()
    {
        World.start("Game");
        WeaponManager wm = WeaponManager.instance;
        Assert.Equal(4, wm.getUpgradeSkillGemsAmount(0, 1, 1));    // 2^2
        Assert.Equal(27, wm.getUpgradeSkillGemsAmount(1, 2, 2));   // 3^3
        Assert.Equal(16, wm.getUpgradeSkillGemsAmount(2, 4, 1));   // 4^2
        Assert.Equal(0, wm.getUpgradeSkillGemsAmount(-1, 0, 0));
    }

    [Fact]
    public void levelsAndWeaponPowersAreKeptPerHero()
    {
        World.start("Game");
        WeaponManager wm = WeaponManager.instance;
        wm.setHeroLevel(3, 2);
        Assert.Equal(3, wm.getHeroLevel(2));
        // The level set for hero 2 is not seen by the call without an index, which still reads 0.
        Assert.Equal(0, wm.getHeroLevel());
        wm.directSetSkillLevel(2, 1, 3);
        Assert.Equal(30, wm.getPowerByTag("ninja_weapon_skill2"));
        wm.setActivePlayerIndex(1);
        Assert.Equal(60, wm.getPowerByTag("ninja_weapon_skill2_prepare"));
        Assert.Equal(11, wm.getPowerByTag("ninja_weapon_hand"));
        Assert.Equal(10, wm.getPowerByTag("weapon_bullet"));
        wm.setSkill1Level(2);
        // Setting skill 1 to 2 and then to 1 leaves it at 2, so a lower level does not replace a
        // higher one; slot 0 stays at 0.
        wm.setSkill1Level(1);
        Assert.Equal(2, wm.directGetSkillLevel(1, 1));
        Assert.Equal(0, wm.directGetSkillLevel(1, 0));
    }

    [Fact]
    public void stageRewardsGiveGemsOnTheFirstWinsOnly()
    {
        World.start("Game");
        WeaponManager wm = WeaponManager.instance;
        wm.getRewardRocks(true, 0);   // the first win, as the score-screen test shows it
        int[] replay = wm.getRewardRocks(true, 0);
        Assert.Equal(1, replay[0]);
        Assert.Equal(0, replay[8]);
        Assert.Equal(10, wm.getRewardRocks(true, 1)[8]);   // the second and last promotion
        Assert.Equal(0, wm.getRewardRocks(true, 2)[8]);
        Assert.Equal(16, Config.gemsAmount);
        // The rock count sums slot 0 of the four winning stage rewards drawn above, the replay's 1
        // among them.
        Assert.Equal(4 + 1 + 5 + 2, wm.getRockAmount(0));
        Assert.True(wm.getRewardRocks(false, 0)[0] >= 3);   // an easy start on the first plays
    }

    [Fact]
    public void battleRewardsFollowTheHeroLevel()
    {
        World.start("Game");
        WeaponManager wm = WeaponManager.instance;
        int[] low = wm.getRewardRockBattle(true);
        Assert.Equal(1, low[8]);
        wm.setHeroLevel(18);
        int[] high = wm.getRewardRockBattle(true);
        Assert.Equal(4, high[8]);
        // The saved rocks equal slot 0 of the two battle rewards, and the gem total of 5 equals 1
        // + 4 + 0 from slot 8 of the three calls.
        Assert.Equal(low[0] + high[0], wm.getRockAmount(0));
        Assert.Equal(0, wm.getRewardRockBattle(false)[8]);
        Assert.Equal(5, Config.gemsAmount);
    }
}
