using UnityEngine;

/// <summary>
/// The loading panel: once shown, it loads the scene set by setLoadAsyncInfo.
/// </summary>
public class ULoadingUI : MonoBehaviour
{
    static string _toScene;

    public static void setLoadAsyncInfo(string fromScene, string toScene)
    {
        _toScene = toScene;
    }

    void OnEnable()
    {
        Config.loadScene(_toScene);
    }
}
