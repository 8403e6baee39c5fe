/*
 * Slides left until x reaches holdX, loses each weapon hit's power and keeps the boss bar at the
 * fraction of life left; at zero life it explodes, hides the bar, counts the kill and asks
 * GameManager to check for a win.
 */
using UnityEngine;

// A boss: flies in from the right to its hold point, shows its life on the boss bar.
public class Boss : MonoBehaviour {
	public int life = 500;
	public int lifePerLevel = 100;
	public float speed = 2f;
	public float holdX = 5f;
	[HideInInspector]
	public int bossIndex;
	private int maxLife;
	private bool isDead;

	void Start () {
		// setLevel must run before Start so that the bar's full value includes the extra life: 500
		// + 2 × 100 = 700.
		maxLife = life;
		PowerManager.currentBossIndex = bossIndex;
		PowerManager.getInstance ().loadBossAvatar ();
		PowerManager.getInstance ().showBossUI ();
		PowerManager.getInstance ().setBossLife (1);
	}

	public void setLevel (int l) {
		life += l * lifePerLevel;
	}

	void Update () {
		if (transform.position.x > holdX) {
			transform.position = transform.position + Vector3.left * speed * Time.deltaTime;
		}
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (Config.isEndGame () || isDead) {
			return;
		}
		string oTag = other.gameObject.tag;
		if (oTag.Length > 7 && oTag.Substring (0, 6) == "weapon") {
			life -= WeaponManager.instance.getPowerByTag (oTag);
			Destroy (other.gameObject);
			if (life > 0) {
				// 350 left of 700 shows 0.5; the float cast avoids integer division.
				PowerManager.getInstance ().setBossLife ((float)life / maxLife);
			} else {
				die ();
			}
		}
	}

	void die () {
		isDead = true;
		EffectManager.instance.showBomp0 (transform.position);
		SoundManager.getInstance ().playExploise ();
		PowerManager.getInstance ().hideBossUI ();
		PlayerStatistic.killBossCount++;
		Destroy (gameObject);
		GameManager.getInstance ().checkBossWin ();
	}
}
