using UnityEngine;

/// <summary>
/// Kept across scenes. Holds the online stage setup (JSON of SceneSetup's fields) that the Game
/// scene applies; empty for an offline stage.
/// </summary>
public class AccountManager : MonoBehaviour
{
    public static AccountManager instance = null;

    public string sceneSetupString = string.Empty;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void resetSceneSetupString()
    {
        sceneSetupString = string.Empty;
    }
}
