/*
 * The hero, skill and icon chosen before the panel opens are kept in static fields, and OnEnable
 * draws the skill's name and level from WeaponManager. ClickUpgrade stops at the top level and
 * sends the player to the shop's tab 1 when gems are short; otherwise it spends the gems, saves
 * the new level and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill panel. setInfo and setIconSprite are called before it opens; it shows them when
/// enabled. Its button raises the skill one level for gems.
/// </summary>
public class UUpgradeSkill : MonoBehaviour
{
    public Image iconImg;
    public Text nameTxt;
    public Text levelTxt;

    static int _heroIndex;
    static int _skillIndex;
    static Sprite _iconSprite;

    public static void setInfo(int heroIndex, int skillIndex)
    {
        _heroIndex = heroIndex;
        _skillIndex = skillIndex;
    }

    public static void setIconSprite(Sprite sprite)
    {
        _iconSprite = sprite;
    }

    void OnEnable()
    {
        iconImg.sprite = _iconSprite;
        nameTxt.text = WeaponManager.instance.getSkillHeroName(_heroIndex, _skillIndex);
        levelTxt.text = "Lv." + WeaponManager.instance.directGetSkillLevel(_skillIndex, _heroIndex).ToString("D1");
    }

    public void ClickUpgrade()
    {
        WeaponManager wm = WeaponManager.instance;
        int[][] powers = { wm.swordPowers, wm.skill1Powers, wm.skill2Powers, wm.skill3Powers, wm.skill4Powers };
        int level = wm.directGetSkillLevel(_skillIndex, _heroIndex);
        // A table of 5 powers allows levels 0 to 4; at level 4, 4 + 1 >= 5 ends here.
        if (level + 1 >= powers[_skillIndex].Length)
        {
            SoundManager.instance.playLand();
            return;
        }
        int gems = wm.getUpgradeSkillGemsAmount(_heroIndex, _skillIndex, level);
        if (Config.gemsAmount < gems)
        {
            ShopUI.priorityTabIndex = 1;
            UpgradeCanvasHandler.instance.showShopPanel();
            SoundManager.instance.playLand();
            return;
        }
        SoundManager.instance.playTouch();
        Config.gemsAmount -= gems;
        wm.directSetSkillLevel(_skillIndex, _heroIndex, level + 1);
        // One Save writes both the gem deduction and the new level.
        SecurePlayerPrefs.Save();
        wm.refreshSkillLevel(_heroIndex);
        // Called directly to redraw the raised level.
        OnEnable();
        UpgradeCanvasHandler.instance.updateSkillLevelUI();
        UpgradeCanvasHandler.instance.updateUICoin();
    }
}
