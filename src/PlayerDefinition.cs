/*
 * Holds per-level power, health, limit and price tables for the hero, sword and four skills as
 * public int arrays. Unity serializes them and shows each one in the Inspector under its Header
 * label. The class has no logic, so nothing checks that the arrays' lengths match.
 */
using UnityEngine;

public class PlayerDefinition : MonoBehaviour {

    [Header("Player Power per level (0-Lvl 1)")]
    public int[] heroPowers;

    [Header("Player HP per level (0-Lvl 1)")]
    public int[] heroHealths;

    [Header("Sword Power per level (0-Lvl 3)")]
    public int[] swordPowers;

    [Header("Spin Power per level (0-Lvl 3)")]
    public int[] skill1Powers;

    [Header("Thrust Power per level (0-Lvl 3)")]
    public int[] skill2Powers;

    [Header("Skill3 Power per level (0-Lvl 3)")]
    public int[] skill3Powers;

    /// <summary>
    /// Per-level wave limits for the third skill, kept apart from its power values in skill3Powers.
    /// </summary>
    [Header("Skill3 WaveLimits per level (0-Lvl 3)")]
    public int[] skill3Limits;

    [Header("Skill4 Power per level (0-Lvl 3)")]
    public int[] skill4Powers;

    [Header("Heros Price")]
    public int[] priceHeros;

    [Header("Swords Price")]
    public int[] priceSwords;

    [Header("Skill1 Price")]
    public int[] priceSkill1s;

    [Header("Skill2 Price")]
    public int[] priceSkill2s;

    [Header("Skill3 Price")]
    public int[] priceSkill3s;

    [Header("Skill4 Price")]
    public int[] priceSkill4s;


    [Header("EU Upgrades")]
    public int[] EUUpgrades;

}
