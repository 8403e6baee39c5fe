using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh world: no objects, no saved values, the game's static state as
/// at launch, the example's scenes registered.
/// </summary>
public static class World
{
    public static void start(string scene = null)
    {
        Engine.Report = null;
        Engine.Reset();
        Config.gameState = Config.GameState.None;
        Config.currentScene = 0;
        Config.battleMode = false;
        Config.fromScene = "";
        PowerManager.currentBossIndex = 1000;
        LuckyWheelUI.canClose = true;
        FB.nextShareResult = null;
        StandInStore.setPaidForTest(false);
        Scenes.register();
        if (scene != null)
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
        }
    }

    public static T find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static bool saw(string line)
    {
        return Engine.Reported.Contains(line);
    }

    public static GameObject ob(string name)
    {
        return Engine.Live().First(g => g.name == name);
    }

    public static string txt(string name)
    {
        return ob(name).GetComponent<Text>().text;
    }

    public static string scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static void press(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }
}
