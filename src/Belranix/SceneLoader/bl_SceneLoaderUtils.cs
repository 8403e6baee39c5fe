using UnityEngine;

public static class bl_SceneLoaderUtils
{
    /// <summary>
    /// The open scene's loader; one is made on a new GameObject when the scene has none.
    /// </summary>
    public static bl_SceneLoader GetLoader
    {
        get
        {
            bl_SceneLoader loader = Object.FindObjectOfType<bl_SceneLoader>();
            if (loader == null)
                loader = new GameObject("SceneLoader").AddComponent<bl_SceneLoader>();
            return loader;
        }
    }
}
