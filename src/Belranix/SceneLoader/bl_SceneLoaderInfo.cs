/*
 * Holds the Inspector-editable data for one loadable scene: its background sprites, its scene
 * name, the name shown to players and a description.
 */
namespace Belranix.SceneLoader
{
    using System;
    using UnityEngine;

    [Serializable]
    public class bl_SceneLoaderInfo
    {
        [Header("References")]
        public Sprite[] Backgrounds;
        [Header("Settings")]
        public string SceneName = "Scene Name";
        public string DisplayName = "Display Name";
        /// <summary>
        /// In the Inspector, the description gets a multi-line box that is 3 to 7 lines tall.
        /// </summary>
        [TextArea(3, 7)]
        public string Description = string.Empty;
    }
}
