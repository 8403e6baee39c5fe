/*
 * Fires a bullet at the current weapon level every fireInterval seconds, spawning only while the
 * game is Playing; the power-up and hurt effects switch on and turn off half a second later.
 */
using UnityEngine;

// The hero ship (tag "Player"): fires its bullet while the game plays.
public class Player : MonoBehaviour {
	public static Player instance = null;
	public BulletController bulletPrefab;
	public float fireInterval = 0.3f;
	public GameObject powerUpEffect;
	public GameObject hurtEffect;
	private int weaponLevel;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void Start () {
		// The first shot comes after 0.3 s, then every 0.3 s; the repeat keeps running after the
		// game ends, and fire spawns nothing then.
		InvokeRepeating ("fire", fireInterval, fireInterval);
	}

	public static Player getInstance () {
		return instance;
	}

	void fire () {
		if (Config.isPlayingGame ()) {
			BulletController bullet = Instantiate (bulletPrefab, transform.position, Quaternion.identity);
			bullet.setLevel (weaponLevel);
		}
	}

	public void upgradeWeapon () {
		weaponLevel++;
	}

	public void showPowerUpEffect () {
		powerUpEffect.SetActive (true);
		Invoke ("hidePowerUpEffect", 0.5f);
	}

	void hidePowerUpEffect () {
		powerUpEffect.SetActive (false);
	}

	public void hurtMeEffect () {
		hurtEffect.SetActive (true);
		Invoke ("hideHurtEffect", 0.5f);
	}

	void hideHurtEffect () {
		hurtEffect.SetActive (false);
	}
}
