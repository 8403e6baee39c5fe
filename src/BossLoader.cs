using UnityEngine;

// Makes the bosses; a boss enters at the right edge, mid height.
public class BossLoader : MonoBehaviour {
	public static BossLoader instance = null;
	public Boss[] bossPrefabs;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public Boss loadBoss (int index) {
		Boss boss = Instantiate (bossPrefabs[index], new Vector3 (Config.vBottomRight.x, 0, 0), Quaternion.identity);
		boss.bossIndex = index;
		return boss;
	}
}
