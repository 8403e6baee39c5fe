/*
 * Moves a wave ship along the path from startShip, which must run before the first Update because
 * Update reads path. Bullet hits cost life, and touching the player costs the player power. At
 * life 0 or less, die pays coins, counts the kill, may drop a gift and tells the wave.
 */
using UnityEngine;

// An enemy ship of a wave: flies its path, then holds at the last point.
public class EnemyShip : MonoBehaviour {
	public int life = 10;
	public int power = 10;
	public int coinNum = 1;
	public float speed;
	[HideInInspector]
	public bool hasLuckyGift;
	protected Vector3[] path;
	protected int pointIndex;
	protected bool isDead;
	private EnemyWave _wave;

	public void startShip (int index, Vector3[] shipPath, float shipSpeed) {
		path = shipPath;
		speed = shipSpeed;
		transform.position = path[0];
		// Index 1, since the ship already sits on path[0].
		pointIndex = 1;
		_wave = GameManager.getInstance ().getScene ().getEnemyWave ();
	}

	protected virtual void Update () {
		if (pointIndex >= path.Length) {
			return;
		}
		Vector3 d = path[pointIndex] - transform.position;
		float dist = (float)System.Math.Sqrt (d.x * d.x + d.y * d.y);
		float step = speed * Time.deltaTime;
		// Speed 3 at 0.02 s a frame gives a step of 0.06: a point 0.05 away is snapped to and the
		// next one targeted; otherwise the ship moves 0.06 along d.
		if (dist <= step) {
			transform.position = path[pointIndex];
			pointIndex++;
		} else {
			transform.position = transform.position + d * (step / dist);
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (Config.isEndGame () || isDead) {
			return;
		}
		string oTag = other.gameObject.tag;
		// Player bullets have tags longer than 7 characters starting with "weapon".
		if (oTag.Length > 7 && oTag.Substring (0, 6) == "weapon") {
			life -= WeaponManager.instance.getPowerByTag (oTag);
			Destroy (other.gameObject);
		} else if (oTag == "Player") {
			PowerManager.getInstance ().decreaseLife (power);
		}
		if (life <= 0) {
			die ();
		}
	}

	void die () {
		isDead = true;
		EffectManager.instance.showBomp0 (transform.position);
		SoundManager.getInstance ().playExploise ();
		ScoreManager.getInstance ().showCoins (transform.position, coinNum);
		ScoreManager.getInstance ().increaseCoin (coinNum);
		ScoreManager.getInstance ().increaseEnemy ();
		if (hasLuckyGift) {
			GiftBoxLoader.instance.loadRandomGift (transform.position);
		}
		leaveWave ();
		Destroy (gameObject);
	}

	protected virtual void leaveWave () {
		_wave.decreaseShip ();
	}
}
