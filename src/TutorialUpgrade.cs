using UnityEngine;

/// <summary>
/// The upgrade tutorial panel. isPlayedTutorial is saved once the player closes it.
/// </summary>
public class TutorialUpgrade : MonoBehaviour
{
    public static bool isPlayedTutorial
    {
        get { return SecurePlayerPrefs.GetInt("tutorial_upgrade_played", 0) == 1; }
        set { SecurePlayerPrefs.SetInt("tutorial_upgrade_played", value ? 1 : 0); }
    }

    public void ClickCloseMe()
    {
        SoundManager.getInstance().playTouch();
        isPlayedTutorial = true;
        gameObject.SetActive(false);
    }
}
