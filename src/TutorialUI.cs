using UnityEngine;

/// <summary>
/// The fight tutorial panel. isClickFight is saved once the player closes it.
/// </summary>
public class TutorialUI : MonoBehaviour
{
    public static bool isClickFight
    {
        get { return SecurePlayerPrefs.GetInt("tutorial_click_fight", 0) == 1; }
        set { SecurePlayerPrefs.SetInt("tutorial_click_fight", value ? 1 : 0); }
    }

    public void ClickCloseMe()
    {
        SoundManager.getInstance().playTouch();
        isClickFight = true;
        gameObject.SetActive(false);
    }
}
