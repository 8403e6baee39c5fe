/*
 * Keeps one Loader alive across scene loads. On Awake it makes sure a SoundManager and a
 * WeaponManager exist, instantiating each prefab only when that class's static instance is still
 * null.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
    public static Loader instance = null;
    public SoundManager soundPrefrab;
    public WeaponManager weaponManagerPrefab;

    void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
       
        DontDestroyOnLoad(gameObject);

        initWeaponManager();
        loadSoundManager();
        
    }

    public static Loader getInstance() {
        return instance;
    }

    /// <summary>
    /// Returns the new or existing SoundManager; Awake ignores the returned value.
    /// </summary>
    public SoundManager loadSoundManager() {
        SoundManager soundManager;
        if (SoundManager.instance == null)
        {
            soundManager = Instantiate(soundPrefrab);
        }
        else
        {
            soundManager = SoundManager.getInstance();
        }

        return soundManager;
    }

   

    public void initWeaponManager() {
        if (WeaponManager.instance == null) {
            Instantiate(weaponManagerPrefab);
        }
    }
}
