using UnityEngine;

// Makes the wave ships from the stored prefabs.
public class EnemyShipLoader : MonoBehaviour {
	public static EnemyShipLoader instance = null;
	public EnemyShip[] shipPrefabs;
	public int lifePerLevel = 10;
	private int[] _shipIndexs;
	private int _shipLevel;
	private int _luckyMaxID;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	// Entry i is the stored prefab that serves ship type i.
	public void setShipIndexs (int[] indexs) {
		_shipIndexs = indexs;
	}

	public void setShipLevel (int l) {
		_shipLevel = l;
	}

	public void setLuckyMaxID (int n) {
		_luckyMaxID = n;
	}

	public EnemyShip loadEnemyShip (int type) {
		EnemyShip ship = Instantiate (shipPrefabs[_shipIndexs[type]]);
		ship.life += _shipLevel * lifePerLevel;
		// Chance 1 in _luckyMaxID to carry a gift.
		ship.hasLuckyGift = Random.Range (0, _luckyMaxID) == 0;
		return ship;
	}
}
