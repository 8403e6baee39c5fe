using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Belranix.SceneLoader;

/// <summary>
/// Shows the next scene's info (name, description, background), then loads it as skipType says:
/// Button waits for ClickContinue, Instant and InstantComplete load at once, AnyKey waits for a key.
/// </summary>
public class bl_SceneLoader : MonoBehaviour
{
    public bl_SceneLoaderInfo[] scenes = new bl_SceneLoaderInfo[0];
    public SceneSkipType skipType = SceneSkipType.Instant;
    public Text sceneNameTxt;
    public Text descriptionTxt;
    public Image backgroundImg;

    string _sceneToLoad;
    bool _isLoading;
    float _loadTime;

    public void LoadLevel(string sceneName)
    {
        _sceneToLoad = sceneName;
        _isLoading = true;
        _loadTime = Time.time;

        foreach (bl_SceneLoaderInfo info in scenes)
        {
            if (info.SceneName == sceneName)
            {
                sceneNameTxt.text = info.DisplayName;
                descriptionTxt.text = info.Description;
                if (info.Backgrounds.Length > 0)
                    backgroundImg.sprite = info.Backgrounds[0];
            }
        }

        if (skipType == SceneSkipType.Instant || skipType == SceneSkipType.InstantComplete)
            _loadScene();
    }

    void Update()
    {
        // The key that asked for the load does not skip it.
        if (_sceneToLoad != null && skipType == SceneSkipType.AnyKey && Input.anyKeyDown && Time.time > _loadTime)
            _loadScene();
    }

    // The continue button of the Button skip type.
    public void ClickContinue()
    {
        if (_sceneToLoad != null)
            _loadScene();
    }

    void _loadScene()
    {
        string sceneName = _sceneToLoad;
        _sceneToLoad = null;
        SceneManager.LoadScene(sceneName);
    }

    // True from LoadLevel until the scene changes.
    public bool isLoading()
    {
        return _isLoading;
    }
}
