/*
 * Tracks the coins and kills of the current run, drives the in-game coin, kill and timer labels,
 * and builds the end-of-level result panel. A single static instance is set in Awake and reached
 * through getInstance. During play increaseCoin and increaseEnemy update counters and labels; in
 * enemy-killing mode increaseEnemy ends the game at the scene's target, and startTimeCounting
 * ticks every second to end a survival level. showScorePanel derives stars, experience and bonus
 * coins from the counters, adds coins to the stored total, then reveals result labels and stars on
 * staggered timers before showing an ad or the gift panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

    public static ScoreManager instance = null;

    public GameObject coinObject;

    //Show coin
    public Text txtCoin;
    public Text txtEnemy;
    public GameObject scorePanel;
    public Text scoreTitleTxt;
    public Text scoreKillTxt;
    public Text bonusTxt;
    public Text scoreCoinTxt;
    public Text scoreScoreTxt;
    public Text expTxt;
    /// <summary>
    /// coinCount counts coins collected this run, while totalCoin is the persisted balance loaded
    /// from SecurePlayerPrefs under "total_coin".
    /// </summary>
    private int coinCount;
    private int enemyCount;
    private int totalCoin;
    /// <summary>
    /// Set only by _calculateTheBonusCoin, and getCoinCount adds it to the run's coins.
    /// </summary>
    private int coinBonus;

    // gift box 
    public GameObject giftBoxPanel;
    public GameObject nextBtn;
    public GameObject replayBtn;
    public GameObject[] stars;
    public GameObject starArea;
    public GameObject noticeImg;
    /// <summary>
    /// _starNumIndex is the next star object to reveal; _starNum is the 1 to 3 rating from
    /// _calculateTheStars.
    /// </summary>
    private int _starNumIndex;
    private int _starNum = 1;
    private int _exp;
    private int _winTime = 60;
    private int _timeCount;
    private int _targetEnemy;
    public GameObject enemyCountUI;

    /// <summary>
    /// Filled from the front, one box per positive reward, so it needs at least as many entries as
    /// positive rock counts.
    /// </summary>
    public URewardedBox[] rewardedBoxes;
    private bool _isWinGame;

    public Text timeTxt;
    private void Awake () {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            // A second ScoreManager destroys its own GameObject so the static instance stays
            // unique.
            Destroy (gameObject);
        }
    }

    // Start is called before the first frame update
    void Start () {
        hideTimer ();
        initScore ();
        enemyCountUI.SetActive (false);
    }

    /// <summary>
    /// With rocks {0, 3, 0, 5}, box 0 shows (1, 3) and box 1 shows (3, 5); boxes past the last
    /// positive entry are left as they were.
    /// </summary>
    void _updateRewardedBoxes () {
        int index = 0;
        int[] rocks = WeaponManager.instance.getRewardRocks (_isWinGame, Config.currentScene);
        for (int i = 0; i < rocks.Length; i++) {
            if (rocks[i] > 0) {
                rewardedBoxes[index].gameObject.SetActive (true);
                rewardedBoxes[index].updateReward (i, rocks[i]);
                index++;
            }
        }
    }

    public void hideTimer () {
        timeTxt.gameObject.SetActive (false);
    }

    public void showTimer () {
        timeTxt.gameObject.SetActive (true);
    }

    public void startTimeCounting (int winTime) {
        _winTime = winTime;
        showTimer ();
        _updateTimerUI ();
        // First tick after one second, then once per second until _winTime is reached.
        InvokeRepeating ("_countTimer", 1, 1);
    }

    void _countTimer () {
        _timeCount++;
        _updateTimerUI ();
        if (_timeCount >= _winTime) {
            CancelInvoke ("_countTimer");
            GameManager.getInstance ().endGame (true);
        }
    }

    void _updateTimerUI () {
        // With 75 seconds counted this gives 01:15.
        int minute = (int) (_timeCount / 60f);
        int second = _timeCount % 60;
        timeTxt.text = "" + minute.ToString ("D2") + ":" + second.ToString ("D2") + "";
    }

    public void initScore () {
        scorePanel.SetActive (false);
        loadScoreFromRef ();
        updateUI ();
    }

    public static ScoreManager getInstance () {
        return ScoreManager.instance;
    }
    public void loadScoreFromRef () {
        totalCoin = SecurePlayerPrefs.GetInt ("total_coin", 0);
    }

    public void saveTotalCoinToRef () {
        SecurePlayerPrefs.SetInt ("total_coin", totalCoin);
        // Sets Config.isShouldUpdate after each save.
        Config.isShouldUpdate = true;
    }

    public void updateUI () {
        updateCoinUI ();
        updateEnemyUI ();
    }

    /// <summary>
    /// Clears only the run counters; coinBonus and the timer keep their values.
    /// </summary>
    public void resetScore () {
        enemyCount = 0;
        coinCount = 0;
    }

    void _calculateTheStars () {
        int star13 = 0, star12 = 0;
        // Coin thresholds rise with the scene; scenes 15 and up share 200/140. In scene 5, 120
        // coins give 3 stars, while exactly 100 gives 2 because the comparisons are strict.
        if (Config.currentScene < 2) {
            star13 = 40; star12 = 20;
        } else if (Config.currentScene < 4) {
            star13 = 60; star12 = 30;
        } else if (Config.currentScene < 10) {
            star13 = 100; star12 = 50;
        }else if (Config.currentScene < 15) {
            star13 = 150; star12 = 90;
        }else if (Config.currentScene < 20) {
            star13 = 200; star12 = 140;
        }else {
            star13 = 200; star12 = 140;
        }
        if (coinCount > star13) {
            _starNum = 3;
        } else if (coinCount > star12) {
            _starNum = 2;
        } else {
            _starNum = 1;
        }
    }

    void _calculateTheBonusCoin (bool winStatus = true) {
        if (winStatus) {
            // Win in scene 3 with 2 stars and 10 kills: (3 + 2) * 15 + 10 * 3 = 105; the same
            // kills on a loss give 30.
            coinBonus = (Config.currentScene + _starNum) * 15 + enemyCount * Config.currentScene;
        } else {
            coinBonus = enemyCount * Config.currentScene;
        }
        // Adds this run's kills to the lifetime statistic once per showScorePanel call.
        PlayerStatistic.enemyCount += enemyCount;
    }

    public int getCoinCount () {
        return coinCount + coinBonus;
    }

    public int getEnemyCount () {
        return enemyCount;
    }

    void _calculateTheExp (bool isWin = false) {
        if (isWin) {
            // Win in scene 3 with 10 kills and 40 coins: 20 + 60 + 40 = 120; the same run lost
            // gives 60.
            _exp = enemyCount * 2 + Config.currentScene * 20 + coinCount;
        } else {
            _exp = enemyCount * 2 + coinCount;
        }

        Config.addExp (_exp);

        // Reports the cumulative experience from Config, not just this run's amount.
        MyGamePlayService.reportScore (Config.getExp ());
    }

    void _showStarDelay () {
        stars[_starNumIndex].SetActive (true);
        SoundManager.getInstance ().playCollectGold ();
        _starNumIndex++;
        // The stars array needs at least _starNum entries; the repeat stops after _starNum stars
        // are lit.
        if (_starNumIndex >= _starNum) {
            CancelInvoke ("_showStarDelay");
        }
    }

    public void showScorePanel (bool isWin = false) {

        _isWinGame = isWin;
        scorePanel.SetActive (true);

        if (isWin) {
            scoreTitleTxt.color = Color.white;
            scoreTitleTxt.text = Lang.instance.getText ("mission_cleared");
            nextBtn.SetActive (true);
            replayBtn.SetActive (false);
            starArea.SetActive (true);
            // Stars must be calculated before the bonus, which reads _starNum.
            _calculateTheStars ();
            _calculateTheExp (true);
            _calculateTheBonusCoin (true);
            InvokeRepeating ("_showStarDelay", 2.0f, 0.5f);
            // Timed just after the last star: with 3 stars the last lights at 2 + 0.5 * 2 = 3.0 s
            // and this runs at 1.7 + 1.5 = 3.2 s.
            Invoke ("_showAdsOrGiftBox", 1.7f + 0.5f * _starNum);
        } else {
            scoreTitleTxt.color = Color.red;
            scoreTitleTxt.text = Lang.instance.getText ("mission_fail");
            nextBtn.SetActive (false);
            replayBtn.SetActive (true);
            starArea.SetActive (false);
            _calculateTheExp (false);
            _calculateTheBonusCoin (false);
            Invoke ("_showAdsOrGiftBox", 1.7f);
        }
        // The new total is saved immediately, before the delayed labels show it.
        totalCoin += coinCount;
        totalCoin += coinBonus;
        saveTotalCoinToRef ();

        // Time to show the result
        Invoke ("_updateKillUI", 0.4f);
        Invoke ("_updateBonusUI", 0.7f);
        Invoke ("_updateCoinUI", 1.0f);
        Invoke ("_updateCoinTotal", 1.3f);
        Invoke ("_updateExpUI", 1.6f);
    }

    void _showAdsOrGiftBox () {
        // Uses the play count minus one: a count of 5 gives 4, which is above 1 and even, so the
        // gift panel opens unless already rated; a count of 4 gives 3 and shows an ad.
        int numOfPlay = Config.getNumOfPlay () - 1;
        if (numOfPlay > 1 && numOfPlay % 2 == 0 && !Config.getRatedForGift ()) {
            Config.setRateGiftAvailable (true);
            showGiftBoxPanel ();
        } else {
            AdsManager.showAds ();
        }

    }

    void _updateExpUI () {
        SoundManager.getInstance ().playCoin ();
        // The custom format separates the last three digits with a space, so 12345 shows as "12
        // 345"; Arabic text is then rewritten through fixTextArabic.
        expTxt.text = _exp.ToString ("### ###");
        if (Lang.instance.getLangCode () == "ar") {
            Lang.instance.fixTextArabic (expTxt, _exp);
        }
        _updateRewardedBoxes ();
    }
    void _updateBonusUI () {
        SoundManager.getInstance ().playCoin ();
        bonusTxt.text = coinBonus.ToString ("D1");
        if (Lang.instance.getLangCode () == "ar") {
            Lang.instance.fixTextArabic (bonusTxt, coinBonus);
        }
    }
    void _updateKillUI () {
        SoundManager.getInstance ().playCoin ();
        scoreKillTxt.text = enemyCount.ToString ();
        if (Lang.instance.getLangCode () == "ar") {
            Lang.instance.fixTextArabic (scoreKillTxt, enemyCount);
        }
    }

    void _updateCoinUI () {
        SoundManager.getInstance ().playCoin ();
        scoreCoinTxt.text = coinCount.ToString ();
        if (Lang.instance.getLangCode () == "ar") {
            Lang.instance.fixTextArabic (scoreCoinTxt, coinCount);
        }
    }
    void _updateCoinTotal () {
        SoundManager.getInstance ().playCoin ();
        scoreScoreTxt.text = totalCoin.ToString ("### ###");
        if (Lang.instance.getLangCode () == "ar") {
            Lang.instance.fixTextArabic (scoreScoreTxt, totalCoin);
        }
    }

    public void showGiftBoxPanel () {
        SoundManager.getInstance ().playCollectDiamond ();
        giftBoxPanel.SetActive (true);
    }

    /// <summary>
    /// The target comes from the scene's winKillingEnemyNumber, not from _targetEnemy.
    /// </summary>
    public void increaseEnemy (int val = 1) {
        enemyCount += val;
        updateEnemyUI ();
        if (GameManager.getInstance ().getScene ().isEnemyKillingMode ()) {
            if (enemyCount >= GameManager.getInstance ().getScene ().winKillingEnemyNumber) {
                GameManager.getInstance ().endGame (true);
            }
        }
    }

    /// <summary>
    /// Spreads coins 0.3 units apart, or 0.6 for five; any num outside 1 to 5 spawns nothing.
    /// </summary>
    public void showCoins (Vector3 pos, int num = 1) {
        Vector3 offset = new Vector3 (0.3f, 0, 0);
        Vector3 offsetY = new Vector3 (0, 0.3f, 0);

        switch (num) {
            case 1:
                Instantiate (coinObject, pos, Quaternion.identity);

                break;
            case 2:
                Instantiate (coinObject, pos - offsetY, Quaternion.identity);
                Instantiate (coinObject, pos + offsetY, Quaternion.identity);

                break;
            case 3:
                Instantiate (coinObject, pos - offsetY, Quaternion.identity);
                Instantiate (coinObject, pos + offsetY, Quaternion.identity);
                Instantiate (coinObject, pos + offset, Quaternion.identity);
                break;
            case 4:
                Instantiate (coinObject, pos - offsetY, Quaternion.identity);
                Instantiate (coinObject, pos + offsetY, Quaternion.identity);
                Instantiate (coinObject, pos + offset, Quaternion.identity);
                Instantiate (coinObject, pos - offset, Quaternion.identity);
                break;
            case 5:
                Instantiate (coinObject, pos - offsetY * 2, Quaternion.identity);
                Instantiate (coinObject, pos + offsetY * 2, Quaternion.identity);
                Instantiate (coinObject, pos + offset * 2, Quaternion.identity);
                Instantiate (coinObject, pos - offset * 2, Quaternion.identity);
                Instantiate (coinObject, pos, Quaternion.identity);
                break;
        }
    }

    public void setTargetEnemy (int targetEnemyAmount) {
        enemyCountUI.SetActive (true);
        _targetEnemy = targetEnemyAmount;
        updateEnemyUI ();
    }
    void updateEnemyUI () {
        // Uses rich-text color tags: 7 kills against a target of 50 shows "7/" followed by 50 in
        // red.
        txtEnemy.text = enemyCount.ToString ("D1") + "/<color=red>" + _targetEnemy.ToString ("D1") + "</color>";
    }

    public void increaseCoin (int val = 1) {
        SoundManager.getInstance ().playCoin ();
        coinCount += val;
        updateCoinUI ();
    }

    void updateCoinUI () {
        txtCoin.text = coinCount.ToString ();
        if (Lang.instance.getLangCode () == "ar") {
            Lang.instance.fixTextArabic (txtCoin, coinCount);
        }
    }

    // end class
}
