/*
 * Configures one level from inspector arrays: asteroid streams, free ships, enemy waves, bosses,
 * timed gift boxes, lucky gifts and the win condition. Start only picks the background, and the
 * scheduling happens in startScene through Unity's name-based Invoke and InvokeRepeating, so
 * renaming a scheduled method silently stops its timer. Enemy waves cycle: startEnemyWave builds a
 * wave for waveIndex, and nextWave destroys it, advances the index with wrap-around and schedules
 * the next one. Each boss delay triggers a warning and, five seconds later, the next boss in array
 * order, tracked by _bossIndexCurrent and _bossHolders, which isEmptyBoss and isRemainBoss then
 * inspect.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSetup : MonoBehaviour {
    [Header ("General Settings")]
    public int backgroundIndex = 1000;

    [Header ("Asterdroid")]
    public int[] asterdroidStorageIndexs;
    /// <summary>
    /// Each asterdroid times array is read as [first delay, repeat rate]; with fewer than two
    /// entries startAsterdroid never schedules that stream.
    /// </summary>
    public float[] asterdroidTopTimes;
    public float[] asterdroidBottomTimes;
    public float[] asterdroidBothTimes;
    public float asterdroidSpeedIncreaseX = 1;

    [Header ("Free Ship")]
    public int freeshipMaxAmount = 2;
    public int freeshipLevel;
    public int[] freeshipStorageIndexs;
    public float freeshipStartTime = 10;
    public float freeshipRepeatRate = 5;
    private EnemyFreeShip[] _freeshipHolders;

    [Header ("Enemy Wave")]
    public int[] enemyWaveTypeList;
    public int[] enemyWaveMaxList;
    public int[] enemyWaveShipIndexs;
    public int enemyWaveShipLevel;
    public float enemyWaveFirstStartTime = 5;
    public float enemyWaveNextDelayTime = 5;
    public float enemyWaveShowElementDelayTime = 0.4f;

    [Header ("Boss")]
    public int[] bossIndexes;
    /// <summary>
    /// Read as bossShowupDelays[i] for every entry of bossIndexes, so it must be at least as long.
    /// </summary>
    public float[] bossShowupDelays;
    /// <summary>
    /// May be shorter than bossIndexes; bosses past its end get no setLevel call.
    /// </summary>
    public int[] bossLevels;
    /// <summary>
    /// Slot of the next boss to display; displayTheBoss advances it once per boss.
    /// </summary>
    private int _bossIndexCurrent;
    protected Boss[] _bossHolders;

    [Header ("Gift Box")]
    public float[] giftDelayPowers;
    public float[] giftDelayHealths;
    public float[] giftDelayWeapons;

    //// win rules
    [Header ("Win Rules-> 0:boss, 1:time, 2: enemies")]
    public int winType;
    public int winSurvivalTime = 30;
    public int winKillingEnemyNumber = 50;
    /// <summary>
    /// Negative disables lucky gifts, 0 spawns one every tick, and N above 0 gives a 1-in-N chance
    /// per tick: with 10, Random.Range(0, 10) yields 0..9, so about 10%.
    /// </summary>
    public int luckyGiftMaxIndex = 10;
    public float luckyGiftRepeatRate = 3f;
    public int luckyShipGiftMaxID = 30;

    protected EnemyWave _enemyWaveInstance;
    protected int waveIndex;
    /// <summary>
    /// Overwritten by the wave's getMaxWaveSupport each time startEnemyWave runs; 12 is only the
    /// value before the first wave.
    /// </summary>
    protected int _maxWaveTypeSupported = 12;

    // Use this for initialization
    void Start () {
        if (backgroundIndex < 1000) {
            BackGround.instance.setBackground (backgroundIndex);
        } else {
            BackGround.instance.setBackground (Config.currentScene);
        }
    }

    public bool isBossKillingMode () {
        return winType == 0;
    }
    public bool isSurvivalMode () {
        return winType == 1;
    }
    public bool isEnemyKillingMode () {
        return winType == 2;
    }

    public virtual void startScene () {

        int i = 0;
        AsterdroidLoader.instance.setSpeedXIncrease (asterdroidSpeedIncreaseX);
        startAsterdroid ();

        // free ship
        FreeshipLoader.instance.setShipLevel (freeshipLevel);
        FreeshipLoader.instance.setShipIndexs (freeshipStorageIndexs);
        // startFreeShip loops over this array, so it only works once startScene has allocated it.
        _freeshipHolders = new EnemyFreeShip[freeshipMaxAmount];
        InvokeRepeating ("startFreeShip", freeshipStartTime, freeshipRepeatRate);

        // enemy wave
        EnemyShipLoader.instance.setShipIndexs (enemyWaveShipIndexs);
        Invoke ("startEnemyWave", enemyWaveFirstStartTime);

        // create slot for boss holder
        _bossHolders = new Boss[bossIndexes.Length];

        // Boss
        for (i = 0; i < bossIndexes.Length; i++) {
            // Every delay schedules the same method, and the boss shown comes from
            // _bossIndexCurrent, so bosses appear in bossIndexes order whichever delay fires
            // first.
            Invoke ("prepareToShowBoss", bossShowupDelays[i]);

        }

        // Gift box power
        for (i = 0; i < giftDelayPowers.Length; i++) {
            Invoke ("_loadPowerGift", giftDelayPowers[i]);
        }

        // Gift box health
        for (i = 0; i < giftDelayHealths.Length; i++) {
            Invoke ("_loadHealthGift", giftDelayHealths[i]);
        }

        // gift box weapon
        for (i = 0; i < giftDelayWeapons.Length; i++) {
            Invoke ("_loadWeaponGift", giftDelayWeapons[i]);
        }

        // scome win condition
        if (isSurvivalMode ()) {
            // ScoreManager's own per-second counter also calls endGame(true) when it reaches the
            // same winSurvivalTime.
            Invoke ("showWinSurvival", winSurvivalTime);
            ScoreManager.getInstance ().startTimeCounting (winSurvivalTime);
        } else if (isEnemyKillingMode ()) {
            ScoreManager.getInstance ().setTargetEnemy (winKillingEnemyNumber);
        }

        // lucky gift box
        if (luckyGiftMaxIndex > -1) {
            InvokeRepeating ("_autoShowLuckyGift", luckyGiftRepeatRate, luckyGiftRepeatRate);
        }

    }

    void _autoShowLuckyGift () {
        if (luckyGiftMaxIndex == 0) {
            GiftBoxLoader.instance.loadRandomGift ();
        } else {
            int randomVal = Random.Range (0, luckyGiftMaxIndex);
            if (randomVal == 0) {
                GiftBoxLoader.instance.loadRandomGift ();
            }
        }
    }

    public void showWinSurvival () {
        GameManager.getInstance ().endGame (true);
    }

    void _loadPowerGift () {
        GiftBoxLoader.instance.loadPower ();
    }
    void _loadHealthGift () {
        GiftBoxLoader.instance.loadHealth ();
    }
    void _loadWeaponGift () {
        GiftBoxLoader.instance.loadWeapon ();
    }

    public void startAsterdroid () {
        AsterdroidLoader.instance.setDroidIndexs (asterdroidStorageIndexs);
        // The IsInvoking checks keep repeated calls from stacking duplicate schedules, while the
        // droid indexes above are still refreshed on every call.
        if (!IsInvoking ("randomAsteroidBoth") && asterdroidBothTimes.Length > 1) {
            InvokeRepeating ("randomAsteroidBoth", asterdroidBothTimes[0], asterdroidBothTimes[1]);
        }
        if (!IsInvoking ("randomAsterdroidTop") && asterdroidTopTimes.Length > 1) {
            InvokeRepeating ("randomAsterdroidTop", asterdroidTopTimes[0], asterdroidTopTimes[1]);
        }
        if (!IsInvoking ("randomAsterdroidBottom") && asterdroidBottomTimes.Length > 1) {
            InvokeRepeating ("randomAsterdroidBottom", asterdroidBottomTimes[0], asterdroidBottomTimes[1]);
        }
    }
    public void randomAsteroidBoth () {
        AsterdroidLoader.instance.randomAsterdroidBoth ();
    }
    public void randomAsterdroidTop () {
        AsterdroidLoader.instance.randomAsterdroidTop ();
    }
    public void randomAsterdroidBottom () {
        AsterdroidLoader.instance.randomAsterdroidBottom ();
    }

    public virtual void startEnemyWave () {
        // Loads a new wave object on every call; nextWave destroys the previous one before this
        // runs again.
        _enemyWaveInstance = GameManager.instance.loadEnemyWave ();

        _maxWaveTypeSupported = _enemyWaveInstance.getMaxWaveSupport ();

        if (enemyWaveTypeList[waveIndex] < _maxWaveTypeSupported) {

            EnemyShipLoader.instance.setShipLevel (enemyWaveShipLevel);
            EnemyShipLoader.instance.setLuckyMaxID (luckyShipGiftMaxID);
            _enemyWaveInstance.setMaxShip (enemyWaveMaxList[waveIndex]);
            _enemyWaveInstance.setShowEachEnemyIntervalTime (enemyWaveShowElementDelayTime);
            _enemyWaveInstance.initEnemies (enemyWaveTypeList[waveIndex]);

        }
    }

    /// <summary>
    /// Builds the given wave type directly, skipping the level, lucky ID, ship count and interval
    /// setup done in startEnemyWave.
    /// </summary>
    public virtual void startEnemyWaveNum (int waveNum) {
        _enemyWaveInstance = GameManager.instance.loadEnemyWave ();
        _enemyWaveInstance.initEnemies (waveNum);
    }

    public virtual void startFreeShip () {
        // Outside play the tick does nothing, but the repeating schedule keeps running.
        if (!Config.isPlayingGame ()) {
            return;
        }
        // 1000 marks "no free slot", which holds only while freeshipMaxAmount stays below 1000;
        // with slot 0 filled and slot 1 null, freeshipId becomes 1.
        int freeshipId = 1000;
        for (int i = 0; i < _freeshipHolders.Length; i++) {
            if (_freeshipHolders[i] == null) {
                freeshipId = i;
                break;
            }
        }
        if (freeshipId < 1000) {
            _freeshipHolders[freeshipId] = FreeshipLoader.instance.loadFreeship ();
        }
    }

    public virtual void nextWave () {
        waveIndex += 1;
        // Wraps to the start: with 3 wave types, index 2 becomes 3 and then 3 % 3 = 0.
        if (waveIndex >= enemyWaveTypeList.Length) {
            waveIndex = waveIndex % enemyWaveTypeList.Length;
        }
        Destroy (_enemyWaveInstance.gameObject);
        Invoke ("startEnemyWave", enemyWaveNextDelayTime);
    }

    public void prepareToShowBoss () {
        if (Config.isEndGame ()) {
            return;
        }
        // effect
        GameManager.getInstance ().showWarningPanel ();
        // display the boss after effect
        Invoke ("displayTheBoss", 5.0f);
    }
    public void displayTheBoss () {
        if (Config.isEndGame ()) {
            return;
        }
        _bossHolders[_bossIndexCurrent] = BossLoader.instance.loadBoss (bossIndexes[_bossIndexCurrent]);
        if (bossLevels.Length > _bossIndexCurrent) {
            _bossHolders[_bossIndexCurrent].setLevel (bossLevels[_bossIndexCurrent]);
        }
        SoundManager.getInstance ().playMoonCut ();
        _bossIndexCurrent++;
    }

    /// <summary>
    /// True when no slot holds a boss, including before any boss has been shown.
    /// </summary>
    public bool isEmptyBoss () {
        bool isEmpty = true;
        for (int i = 0; i < _bossHolders.Length; i++) {
            if (_bossHolders[i] != null) {
                isEmpty = false;
                break;
            }
        }
        return isEmpty;
    }

    /// <summary>
    /// True while any slot is filled or bosses are still scheduled; with 2 bosses, slot 0 reading
    /// null and _bossIndexCurrent at 1, it returns true.
    /// </summary>
    public bool isRemainBoss () {
        bool isIt = false;
        for (int i = 0; i < _bossHolders.Length; i++) {
            if (_bossHolders[i] != null) {
                isIt = true;
                break;
            }
        }
        if (isIt == false) {
            if (_bossIndexCurrent >= bossIndexes.Length) {
                isIt = false;
            } else {
                isIt = true;
            }
        }
        return isIt;
    }

    public EnemyWave getEnemyWave () {
        return _enemyWaveInstance;
    }
    // end class
}
