using UnityEngine;

// Sends gift boxes (0: power, 1: life, 2: weapon) in from the right edge.
public class GiftBoxLoader : MonoBehaviour {
	public static GiftBoxLoader instance = null;
	public BoxGift giftPrefab;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public void loadPower () {
		loadGift (0, randomPos ());
	}

	public void loadHealth () {
		loadGift (1, randomPos ());
	}

	public void loadWeapon () {
		loadGift (2, randomPos ());
	}

	public void loadRandomGift () {
		loadRandomGift (randomPos ());
	}

	// A lucky ship drops its gift where it died.
	public void loadRandomGift (Vector3 pos) {
		loadGift (Random.Range (0, 3), pos);
	}

	Vector3 randomPos () {
		return new Vector3 (Config.vBottomRight.x, Random.Range (Config.vBottomLeft.y, Config.vTopLeft.y), 0);
	}

	void loadGift (int type, Vector3 pos) {
		BoxGift gift = Instantiate (giftPrefab, pos, Quaternion.identity);
		gift.setType (type);
	}
}
