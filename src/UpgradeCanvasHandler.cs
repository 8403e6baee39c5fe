using UnityEngine;
using UnityEngine.UI;



#if UNITY_ANDROID
using UnityEngine.Purchasing;
#elif UNITY_IPHONE
using UnityEngine.Purchasing;
#elif UNITY_TVOS
using UnityEngine.Purchasing;
#else
using UnityEngine.Purchasing;
#endif
public class UpgradeCanvasHandler : MonoBehaviour
{

    public static UpgradeCanvasHandler instance = null;

    public Text levelText;
    public Text levelValText;
    public Text powerText;
    public GameObject hpValLine;
    public GameObject powerValLine;
    public GameObject levelValLine;

    public Text hpText;
    public Text totalCoinText;
    public Text totalGemsText;

   
    public GameObject shopPanel;
    int _currentUpgradeCoin;
    int _currentMaxLevel;

    public GameObject tutorialPanel;
    public GameObject tutorialFightPanel;
    public GameObject[] playerPrefabs;
    GameObject _player;


    public GameObject[] playerLocks;
    public GameObject[] heroSelectButtons;
    public Color disableButtonColor;

    public Image[] skillImgs;
   public Text playerNameTxt;

    public GameObject[] tabButtons;
    public GameObject[] tabGroups;

    public Text[] skillLevelTxts;

    int _highLightPlayerIndex;
   
    public Button selectHeroButton;
    public Text selectHeroTxt;

  
    public GameObject upgradePlayerPanel;
    public GameObject upgradeSkillPanel;
    public GameObject helpPanel;

    public Image[] skillButtonImgs;

    public GameObject instantMsgPanel;

    public GameObject loadingUI;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        if (!SecurePlayerPrefs.isInitialized()) { SecurePlayerPrefs.Init(); }

    }

    // Use this for initialization
    void Start () {
        _firstInitSelectedPlayer(WeaponManager.currentActivePlayerIndex);
        delayUpdateUI();
        if (!TutorialUI.isClickFight)
        {
            Invoke("_checkFightTutorial", 1);
        }
        else
        {
            if (!TutorialUpgrade.isPlayedTutorial)
            {
                Invoke("_checkShowTutorial", 1);
            }
        }
    }

    void _checkFightTutorial()
    {

        SoundManager.getInstance().playTouch();
        tutorialFightPanel.SetActive(true);
    }

    void _checkShowTutorial()
    {

        SoundManager.getInstance().playTouch();
        tutorialPanel.SetActive(true);
    }

    public void delayUpdateUI() {
        Invoke("updateUI", 0.5f);
    }

    public void updateSkillLevelUI() {
        skillLevelTxts[0].text="Lv."+WeaponManager.instance.getSwordLevel().ToString("D1");
        skillLevelTxts[1].text = "Lv." + WeaponManager.instance.getSkill1Level().ToString("D1");
        skillLevelTxts[2].text = "Lv." + WeaponManager.instance.getSkill2Level().ToString("D1");
        skillLevelTxts[3].text = "Lv." + WeaponManager.instance.getSkill3Level().ToString("D1");
    }

    public int getHighLightPlayerIndex() {
        return _highLightPlayerIndex ;
    }

    void _updateControlButtons() {
        for (int i = 0; i < 4; i++) {
            skillImgs[i].sprite = Resources.Load<Sprite>("gamepad/c"+_highLightPlayerIndex.ToString("D1")+"/gamepad"+i.ToString("D1"));
        }
    }

    void _initActivePlayer() {
        if (_player != null)
        {
            Destroy(_player);
        }
        _player = Instantiate(playerPrefabs[_highLightPlayerIndex]);
        _updateControlButtons();
    }

    void _updateUIButtonSelect() {
        for (int i = 0; i < heroSelectButtons.Length; i++) {
            heroSelectButtons[i].GetComponent<UHeroButton>().setUnHighLight();
        }
        heroSelectButtons[_highLightPlayerIndex].GetComponent<UHeroButton>().setHighLight();
    }

    void _updateActivatedHeroSelectUI() {
        for (int i = 0; i < heroSelectButtons.Length; i++)
        {
            heroSelectButtons[i].GetComponent<UHeroButton>().setUnSelect();
        }
        heroSelectButtons[WeaponManager.currentActivePlayerIndex].GetComponent<UHeroButton>().setSelected();

        if (WeaponManager.currentActivePlayerIndex == _highLightPlayerIndex)
        {
            selectHeroButton.interactable = false;
            selectHeroTxt.text = Lang.instance.getText("selected");
        }
        else {
            selectHeroButton.interactable = true;
            selectHeroTxt.text = Lang.instance.getText("select");
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.getInstance().playTouch();
            if (helpPanel.activeSelf)
            {
                helpPanel.SetActive(false);
            }
            else if (upgradeSkillPanel.activeSelf)
            {
                upgradeSkillPanel.SetActive(false);
            }
            else if (upgradePlayerPanel.activeSelf)
            {
                upgradePlayerPanel.SetActive(false);
            }
            else if (shopPanel.activeSelf)
            {
                shopPanel.SetActive(false);
            }
            else {
                ClickBack();
            }
        }
    }

    public void updateUI() {
        _currentMaxLevel = WeaponManager.instance.getHeroLevel(_highLightPlayerIndex);
        int _maxLevel = Config.maxTransformSupported;
        levelText.text = string.Format(Lang.instance.getText("max_ssj_level"), _currentMaxLevel.ToString("D1"));
        levelValText.text = _currentMaxLevel.ToString("D1");

        int _power = WeaponManager.instance.getHeroPowerByLevel(_currentMaxLevel);
        powerText.text =_power.ToString("D1");

        int _hp = WeaponManager.instance.getHeroHealthByLevel(_currentMaxLevel);
        hpText.text = _hp.ToString("D1");

        float _hpPercent = (float)_hp / WeaponManager.instance.getHeroHealthByLevel(_maxLevel);
        hpValLine.transform.localScale = new Vector3(_hpPercent, 1, 1);

        float _powerPercent = (float)_power / WeaponManager.instance.getHeroPowerByLevel(_maxLevel);
        powerValLine.transform.localScale = new Vector3(_powerPercent, 1, 1);

        float _levelPercent = (float)_currentMaxLevel / _maxLevel;
        levelValLine.transform.localScale = new Vector3(_levelPercent, 1, 1);

        _updateActivatedHeroSelectUI();

        _currentUpgradeCoin = WeaponManager.instance.priceHeros[_currentMaxLevel];
        totalCoinText.text = Config.getTotalCoin().ToString("D1");
        totalGemsText.text = Config.gemsAmount.ToString("D1");
        playerNameTxt.text = WeaponManager.instance.getPlayerName(WeaponManager.instance.getActivePlayerIndex());
        updateSkillLevelUI();

        _updateLockPlayerUI();
    }

    public void updateUICoin() {
        totalCoinText.text = Config.getTotalCoin().ToString("D1");
        totalGemsText.text = Config.gemsAmount.ToString("D1");
    }

    public void ClickBack()
    {
        SoundManager.getInstance().playTouch();
        if (Config.isBattleMode())
        {
            Config.loadScene("Battle");
        }
        else
        {
            Config.loadScene("Title");
        }
    }
   

    public void showShopPanel()
    {
        shopPanel.SetActive(true);
    }

    public void ClickShowShop()
    {
        SoundManager.getInstance().playTouch();
        showShopPanel();

    }

    void _firstInitSelectedPlayer(int playerIndexID)
    {
        _highLightPlayerIndex = playerIndexID;
        WeaponManager.instance.setActivePlayerIndex(playerIndexID);
        _initActivePlayer();
        _updateUIButtonSelect();

    }

    void _updateLockPlayerUI()
    {
        if (_highLightPlayerIndex ==1 || Config.maxLevel >= 10)
        {
            playerLocks[1].SetActive(false);
        }
        else {
            playerLocks[1].SetActive(true);
        }

        if (playerLocks.Length >= 3)
        {
            if (Config.maxLevel >= 20)
            {
                playerLocks[2].SetActive(false);
            }
        }
        if (playerLocks.Length >= 4)
        {
            if (Config.maxLevel >= 30)
            {
                playerLocks[3].SetActive(false);
            }
        }
    }

    public void ClickSelectPlayer(int playerIndexID)
    {
        if (_highLightPlayerIndex == playerIndexID)
        {
            return;
        }

        if (playerIndexID == 1 && Config.maxLevel < 10)
        {
            showInstantMessage(string.Format(Lang.instance.getText("need_complete_stage_x_to_unlock"), 10));
            return;
        }
        if (playerIndexID == 2 && Config.maxLevel < 20)
        {
            showInstantMessage(string.Format(Lang.instance.getText("need_complete_stage_x_to_unlock"), 20));
            return;
        }
        if (playerIndexID == 3 && Config.maxLevel < 30)
        {
            showInstantMessage(string.Format(Lang.instance.getText("need_complete_stage_x_to_unlock"), 30));
            return;
        }


        _highLightPlayerIndex = playerIndexID;

        SoundManager.getInstance().playTouch();
        WeaponManager.instance.setActivePlayerIndex(playerIndexID);
        _initActivePlayer();
        _updateUIButtonSelect();
        updateUI();
    }


    public void ClickActivateHero()
    {
        SoundManager.getInstance().playTouch();
        WeaponManager.currentActivePlayerIndex = _highLightPlayerIndex;
        _updateActivatedHeroSelectUI();
    }

    public void ClickTabButton(int tIndex = 0) {
        SoundManager.getInstance().playTouch();
        for (int i = 0; i < tabButtons.Length; i++)
        {
            if (i == tIndex)
            {
                tabButtons[i].GetComponent<UTabButton>().setSelected();
                tabGroups[i].SetActive(true);
            }
            else
            {
                tabButtons[i].GetComponent<UTabButton>().setUnselect();
                tabGroups[i].SetActive(false);
            }
        }
    }

    public void ClickUpgradePlayer() {
        SoundManager.getInstance().playTouch();
        upgradePlayerPanel.SetActive(true);
    }

    public void ClickUpgradeSkill(int skillIndex) {
        SoundManager.getInstance().playTouch();
        UUpgradeSkill.setInfo(_highLightPlayerIndex,skillIndex);
        UUpgradeSkill.setIconSprite(skillButtonImgs[skillIndex].sprite);
        upgradeSkillPanel.SetActive(true);
    }

    public void ClickFight() {
        if (Config.isBattleMode())
        {
            if (Config.getStamina() > 0)
            {
                UpgradeCanvasBattleUI.instance.ClickBattle();
            }
            else {
                SoundManager.getInstance().playLand();
                UStaminaBoxUI.instance.ClickRefillStamina();
            }
        }
        else
        {
            if (Config.getStamina() > 0)
            {
                if (Config.currentScene <= Config.maxStageOffline)
                {
                    AccountManager.instance.resetSceneSetupString();
                    Config.removeStamina(1,true);
                    SoundManager.getInstance().playTouch();
                    ULoadingUI.setLoadAsyncInfo("Upgrade", "Game");
                    loadingUI.SetActive(true);
                    
                }
                else {
                    SoundManager.getInstance().playTouch();
                    UpgradeCanvasBattleUI.instance.ClickLoadStageFromServer();
                }
                
            }
            else
            {
                SoundManager.getInstance().playLand();
                UStaminaBoxUI.instance.ClickRefillStamina();
            }
        }
    }

    public void loadGameBattle() {
        Config.removeStamina(1, true);
        ULoadingUI.setLoadAsyncInfo("Upgrade", "Game");
        loadingUI.SetActive(true);
    }

    public void ClickShowHelpPanel() {
        SoundManager.getInstance().playTouch();
        helpPanel.SetActive(true);
    }


    public void showInstantMessage(string s) {
        UInstantMessageUI.msg = s;
        instantMsgPanel.SetActive(true);
    }

}
