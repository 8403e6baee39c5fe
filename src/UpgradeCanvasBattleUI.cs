using UnityEngine;

/// <summary>
/// The fight paths that load the Game scene through UpgradeCanvasHandler: a battle, or a stage
/// past the offline ones whose setup comes from the game's server.
/// </summary>
public class UpgradeCanvasBattleUI : MonoBehaviour
{
    public static UpgradeCanvasBattleUI instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    public void ClickBattle()
    {
        AccountManager.instance.resetSceneSetupString();
        UpgradeCanvasHandler.instance.loadGameBattle();
    }

    public void ClickLoadStageFromServer()
    {
        AccountManager.instance.sceneSetupString = GameServer.getStageSetup(Config.currentScene);
        UpgradeCanvasHandler.instance.loadGameBattle();
    }
}
