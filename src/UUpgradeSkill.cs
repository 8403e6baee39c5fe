using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill panel. setInfo and setIconSprite are called before it opens; it shows them when
/// enabled.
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
}
