using UnityEngine;

// Sends asteroids in from the right edge, in the top, bottom or whole height.
public class AsterdroidLoader : MonoBehaviour {
	public static AsterdroidLoader instance = null;
	public EnemyBulletController[] droidPrefabs;
	private float _speedXIncrease = 1;
	private int[] _droidIndexs;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	// Multiplies the speed of every asteroid that comes after.
	public void setSpeedXIncrease (float f) {
		_speedXIncrease = f;
	}

	public void setDroidIndexs (int[] indexs) {
		_droidIndexs = indexs;
	}

	public void randomAsterdroidTop () {
		loadDroid (0, Config.vTopLeft.y);
	}

	public void randomAsterdroidBottom () {
		loadDroid (Config.vBottomLeft.y, 0);
	}

	public void randomAsterdroidBoth () {
		loadDroid (Config.vBottomLeft.y, Config.vTopLeft.y);
	}

	void loadDroid (float minY, float maxY) {
		EnemyBulletController prefab = droidPrefabs[_droidIndexs[Random.Range (0, _droidIndexs.Length)]];
		Vector3 pos = new Vector3 (Config.vBottomRight.x - 0.5f, Random.Range (minY, maxY), 0);
		EnemyBulletController droid = Instantiate (prefab, pos, Quaternion.identity);
		droid.speed *= _speedXIncrease;
	}
}
