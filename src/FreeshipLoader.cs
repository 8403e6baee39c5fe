/*
 * Spawns ships that cross the screen: setShipIndexs and setShipLevel must run before loadFreeship,
 * which picks a random stored prefab, places it at the right edge at a random height and adds
 * level-based life.
 */
using UnityEngine;

// Makes the free ships that cross the screen.
public class FreeshipLoader : MonoBehaviour {
	public static FreeshipLoader instance = null;
	public EnemyFreeShip[] shipPrefabs;
	public int lifePerLevel = 10;
	private int[] _shipIndexs;
	private int _shipLevel;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public void setShipIndexs (int[] indexs) {
		_shipIndexs = indexs;
	}

	public void setShipLevel (int l) {
		_shipLevel = l;
	}

	// Enters at the right edge at a random height.
	public EnemyFreeShip loadFreeship () {
		EnemyFreeShip prefab = shipPrefabs[_shipIndexs[Random.Range (0, _shipIndexs.Length)]];
		Vector3 pos = new Vector3 (Config.vBottomRight.x, Random.Range (Config.vBottomLeft.y, Config.vTopLeft.y), 0);
		EnemyFreeShip ship = Instantiate (prefab, pos, Quaternion.identity);
		// Extra life grows linearly with level: level 2 with lifePerLevel 10 adds 20.
		ship.life += _shipLevel * lifePerLevel;
		return ship;
	}
}
