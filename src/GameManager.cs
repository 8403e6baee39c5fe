using UnityEngine;
using UnityEngine.UI;

// Runs one game: starts the scene setup, ends the game once.
public class GameManager : MonoBehaviour {
	public static GameManager instance = null;
	public SceneSetup scene;
	public EnemyWave enemyWavePrefab;
	public GameObject warningPanel;
	public Button[] skillButtons;
	public int[] skillCosts;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start () {
		Config.gameState = Config.GameState.Playing;
		Config.addNumOfPlay ();
		if (AccountManager.instance != null) {
			string setup = AccountManager.instance.sceneSetupString;
			if (!string.IsNullOrEmpty (setup)) {
				JsonUtility.FromJsonOverwrite (setup, scene);
			}
		}
		scene.startScene ();
	}

	public static GameManager getInstance () {
		return instance;
	}

	public SceneSetup getScene () {
		return scene;
	}

	public EnemyWave loadEnemyWave () {
		return Instantiate (enemyWavePrefab);
	}

	public void nextWave () {
		getScene ().nextWave ();
	}

	public void showWarningPanel () {
		warningPanel.SetActive (true);
		Invoke ("hideWarningPanel", 3f);
	}

	void hideWarningPanel () {
		warningPanel.SetActive (false);
	}

	public void updateSkillButtonUI () {
		for (int i = 0; i < skillButtons.Length; i++) {
			skillButtons[i].interactable = PowerManager.getInstance ().getCurrentPower () >= skillCosts[i];
		}
	}

	// Called by a dying boss; the boss is gone only at the end of the frame, so check next frame.
	public void checkBossWin () {
		Invoke ("_checkBossWin", 0.01f);
	}

	void _checkBossWin () {
		if (getScene ().isBossKillingMode () && !getScene ().isRemainBoss ()) {
			endGame (true);
		}
	}

	public void endGame (bool isWin) {
		if (Config.isEndGame ()) {
			return;
		}
		Config.gameState = Config.GameState.End;
		if (isWin && Config.currentScene + 1 > Config.maxLevel) {
			Config.maxLevel = Config.currentScene + 1;
		}
		ScoreManager.getInstance ().showScorePanel (isWin);
	}

	// The score panel's buttons: both go back to the Upgrade screen, where the fight starts.
	public void ClickNext () {
		Config.currentScene++;
		Config.loadScene ("Upgrade");
	}

	public void ClickReplay () {
		Config.loadScene ("Upgrade");
	}
}
