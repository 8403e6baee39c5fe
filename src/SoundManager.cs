/*
 * Keeps the first instance alive across scene loads. Each play method plays its AudioSource only
 * while the saved "sound_on" flag is 1, and the flag is read on every call, so a changed setting
 * applies from the next sound.
 */
using UnityEngine;

// Plays the game's sounds while sound is on; kept across scenes.
public class SoundManager : MonoBehaviour {
	public static SoundManager instance = null;

	public AudioSource touchSound;
	public AudioSource landSound;
	public AudioSource coinSound;
	public AudioSource collectDiamondSound;
	public AudioSource collectGoldSound;
	public AudioSource catchedDiamondSound;
	public AudioSource enemyTouchSound;
	public AudioSource exploiseSound;
	public AudioSource gotGiftSound;
	public AudioSource metalHitSound;
	public AudioSource moonCutSound;
	public AudioSource[] dartSounds;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public static SoundManager getInstance () {
		return instance;
	}

	public bool isSoundOn () {
		// A flag that was never saved counts as on.
		return SecurePlayerPrefs.GetInt ("sound_on", 1) == 1;
	}

	void play (AudioSource sound) {
		if (isSoundOn ()) {
			sound.Play ();
		}
	}

	public void playTouch () { play (touchSound); }
	public void playLand () { play (landSound); }
	public void playCoin () { play (coinSound); }
	public void playCollectDiamond () { play (collectDiamondSound); }
	public void playCollectGold () { play (collectGoldSound); }
	public void playCatchedDiamond () { play (catchedDiamondSound); }
	public void playEnemyTouch () { play (enemyTouchSound); }
	public void playExploise () { play (exploiseSound); }
	public void playGotGift () { play (gotGiftSound); }
	public void playMetalHit () { play (metalHitSound); }
	public void playMoonCut () { play (moonCutSound); }
	/// <summary>
	/// i must index dartSounds; an index past its end throws.
	/// </summary>
	public void playDart (int i) { play (dartSounds[i]); }
}
