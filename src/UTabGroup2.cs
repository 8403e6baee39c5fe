/*
 * Runs a rock-combining panel: the player fills upgrade slots with rocks of one level, pays coins,
 * and gets one rock of the next level. Rock counts are edited in local copies and written back to
 * WeaponManager only when an upgrade is paid for. The upgrade button has two modes: while no slot
 * is filled it picks the lowest level that has three rocks and animates them into the slots
 * through timed ClickRock calls; otherwise it charges the price and commits. _initInfo rebuilds
 * all state on start, on re-enable and one second after each upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class UTabGroup2 : MonoBehaviour
{
    public Text priceTxt;
    public Button upgradeBtn;
    public GameObject priceIconImg;
    public GameObject autoSelectImg;

    public Text[] RockTextInfos;
    public Image[] RockBoxUpgrades;
    public Image newRockImg;

    /// <summary>
    /// Working copy of rock counts per level, one entry per RockTextInfos label; the slotted rocks
    /// are already subtracted here.
    /// </summary>
    int[] tmpRockStorages;
    /// <summary>
    /// Rock level held by each upgrade slot, with 100 marking an empty slot.
    /// </summary>
    int[] tmpRockUpgrades;

    bool _everDisable = false;
    int _currentUpgradeCoin = 0;
    /// <summary>
    /// Level whose combine price is shown and whose next level is granted on upgrade.
    /// </summary>
    int _levelRockSelected = 0;

    /// <summary>
    /// True while the button is in auto-select mode; it is set by _showAutoSelectRock and cleared
    /// by _hideAutoSelectRock.
    /// </summary>
    bool _isAutoSelectRock = true;
    int _tmpAutoSelectRockEU = 0;
    /// <summary>
    /// Levels queued for the auto-select animation, with 100 meaning nothing to add at that step.
    /// </summary>
    int[] _tmpAutoSelectRocks = new int[3];
    int _autoSelectIndex = 0;

    // Start is called before the first frame update
    void Start()
    {
        _initInfo();
    }

    /// <summary>
    /// Unity calls OnEnable before the first Start, so the flag skips that first call and Start
    /// does the setup; later re-activations reload counts from WeaponManager.
    /// </summary>
    void OnEnable()
    {
        if (_everDisable)
        {
            _initInfo();
        }
    }

    void OnDisable()
    {
        _everDisable = true;
    }

    /// <summary>
    /// Order matters: the arrays must exist before updateUI reads tmpRockStorages.
    /// </summary>
    void _initInfo()
    {
        _initRockHolderAndStorage();
        _resetRockBoxUpgrades();
        updateUI();
        _showAutoSelectRock();
        newRockImg.gameObject.SetActive(false);
    }

    void _resetRockBoxUpgrades()
    {
        for (int i = 0; i < RockBoxUpgrades.Length; i++)
        {
            RockBoxUpgrades[i].gameObject.SetActive(false);
        }
    }

    void _initRockHolderAndStorage()
    {
        int tmpRockNumOfStorage = RockTextInfos.Length;
        int tmpRockNumOfHolder = RockBoxUpgrades.Length;

        tmpRockStorages = new int[tmpRockNumOfStorage];
        // Every slot starts empty (100); the slot count comes from RockBoxUpgrades, not from the
        // number of rock levels.
        tmpRockUpgrades = new int[tmpRockNumOfHolder];

        //init tạm
        for (int i = 0; i < tmpRockNumOfHolder; i++)
        {
            tmpRockUpgrades[i] = 100;
        }

        for (int i = 0; i < tmpRockNumOfStorage; i++)
        {
            tmpRockStorages[i] = WeaponManager.instance.getRockAmount(i);
        }
    }

    void _resetRockTmpStorage()
    {
        for (int i = 0; i < RockTextInfos.Length; i++)
        {
            tmpRockStorages[i] = WeaponManager.instance.getRockAmount(i);
        }
    }

    /// <summary>
    /// Puts one rock of level rIndex into the first empty slot and takes it from the working count;
    /// it fails when that level has none left or no slot is empty.
    /// </summary>
    bool _addRock(int rIndex)
    {
        if (tmpRockStorages[rIndex] > 0)
        {
            for (int i = 0; i < tmpRockUpgrades.Length; i++)
            {
                if (tmpRockUpgrades[i] == 100)
                {
                    tmpRockUpgrades[i] = rIndex;
                    RockBoxUpgrades[i].gameObject.SetActive(true);
                    // The sprite path is built from the level, so level 2 loads "rocks/rock2".
                    RockBoxUpgrades[i].sprite = Resources.Load<Sprite>("rocks/rock" + rIndex.ToString("D1"));
                    tmpRockStorages[rIndex]--;

                    return true;  //valid
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the slotted rock to its level's count; boxIndex must point at a filled slot, since
    /// an empty one would index the count array with 100.
    /// </summary>
    void _removeRock(int boxIndex)
    {
        tmpRockStorages[tmpRockUpgrades[boxIndex]]++;
        tmpRockUpgrades[boxIndex] = 100;
        RockBoxUpgrades[boxIndex].gameObject.SetActive(false);
    }

    /// <summary>
    /// Empties all slots first so that the stored counts are whole before a level is chosen.
    /// </summary>
    void _autoSelectRocks()
    {
        //Remove rocks upgrade
        for (int i = 0; i < tmpRockUpgrades.Length; i++)
        {
            if (tmpRockUpgrades[i] != 100)
            {
                _removeRock(i);
            }
        }

        _resetAutoSelectRocks();

        // Levels are tried from 0 upward and the first with at least three rocks wins; with counts
        // 2, 5, … level 1 is chosen.
        if (_addRockByLevelToAutoSelect()) //0
        {
            _autoAddRockUI();
        }
        else if (_addRockByLevelToAutoSelect(1))
        {
            _autoAddRockUI();
        }
        else if (_addRockByLevelToAutoSelect(2))
        {
            _autoAddRockUI();
        }
        else if (_addRockByLevelToAutoSelect(3))
        {
            _autoAddRockUI();
        }
        else if (_addRockByLevelToAutoSelect(4))
        {
            _autoAddRockUI();
        }
        else if (_addRockByLevelToAutoSelect(5))
        {
            _autoAddRockUI();
        }
        else if (_addRockByLevelToAutoSelect(6))
        {
            _autoAddRockUI();
        }
        else
        {
            // No level has three rocks, so the button is re-enabled without any change.
            SoundManager.instance.playLand();
            upgradeBtn.interactable = true;
        }
    }

    void _autoAddRockUI()
    {
        // _addRockByLevelToAutoSelect took three from the working count only to test it; reloading
        // undoes that, because each animated ClickRock subtracts its own rock again.
        _resetRockTmpStorage();

        _autoSelectIndex = 0;
        InvokeRepeating("_animAddRockToHolder", 0.00f, 0.2f);
    }

    /// <summary>
    /// Called every 0.2 s: steps 0 to 2 add one queued rock each through ClickRock, and the next
    /// call stops the repetition and re-enables the button.
    /// </summary>
    void _animAddRockToHolder()
    {
        if (_autoSelectIndex > _tmpAutoSelectRocks.Length - 1)
        {
            _autoSelectIndex = 0;

            CancelInvoke("_animAddRockToHolder");

            upgradeBtn.interactable = true;

        }
        else if (_tmpAutoSelectRocks[_autoSelectIndex] != 100)
        {
            //add
            ClickRock(_tmpAutoSelectRocks[_autoSelectIndex]);
        }

        _autoSelectIndex++;
    }

    /// <summary>
    /// On success it fills all three queue entries with the level; in the example with 5 rocks of
    /// level 1, the count drops to 2 until it is reloaded.
    /// </summary>
    bool _addRockByLevelToAutoSelect(int levelRock = 0)
    {
        if (tmpRockStorages[levelRock] >= 3)
        {
            tmpRockStorages[levelRock] -= 3;
            _tmpAutoSelectRocks[0] = levelRock;
            _tmpAutoSelectRocks[1] = levelRock;
            _tmpAutoSelectRocks[2] = levelRock;
            _levelRockSelected = levelRock;
            return true;
        }

        return false;
    }

    void _resetAutoSelectRocks()
    {
        for (int i = 0; i < _tmpAutoSelectRocks.Length; i++)
        {
            _tmpAutoSelectRocks[i] = 100;
        }
    }

    public void updateUI()
    {
        _updateRockInfo();
        _updatePriceUI();

        UpgradeCanvasHandler.instance.updateUICoin();
    }

    void _showAutoSelectRock()
    {
        _isAutoSelectRock = true;

        priceIconImg.SetActive(false);
        priceTxt.gameObject.SetActive(false);

        autoSelectImg.SetActive(true);
    }

    void _hideAutoSelectRock()
    {
        _isAutoSelectRock = false;

        priceIconImg.SetActive(true);
        priceTxt.gameObject.SetActive(true);

        autoSelectImg.SetActive(false);
    }

    void _updatePriceUI()
    {
        // The price is fetched for the selected level even while slots are empty, and is cached
        // for the coin check in ClickUpgrade.
        _currentUpgradeCoin = WeaponManager.instance.getCombineRockCoinAmount(_levelRockSelected);
        if (_isFullRocks())
        {
            priceTxt.text = _currentUpgradeCoin.ToString("D1");
        }
        else
        {
            priceTxt.text = "???";
        }


        // When the slots are not full this compares against the price of the level selected, which
        // the text does not show yet.
        if (Config.getTotalCoin() >= _currentUpgradeCoin)
        {
            priceTxt.color = Color.white;
        }
        else
        {
            priceTxt.color = Color.red;
        }
    }

    void _updateRockInfo()
    {
        for (int i = 0; i < RockTextInfos.Length; i++)
        {
            RockTextInfos[i].text = tmpRockStorages[i].ToString("D1");
        }
    }

    public void ClickCloseMe()
    {
        SoundManager.instance.playTouch();
        gameObject.SetActive(false);

        UpgradeCanvasHandler.instance.delayUpdateUI();
    }

    /// <summary>
    /// Keeps the slots to a single level: each slot holding another level is emptied through
    /// ClickRemoveRock, so its rock goes back to the counts before the new one is added.
    /// </summary>
    void _checkAndRemoveRockUpgrade(int rIndexNew)
    {
        for (int i = 0; i < tmpRockUpgrades.Length; i++)
        {
            int rIndex = tmpRockUpgrades[i];
            if (rIndex != 100 && rIndex != rIndexNew)
                ClickRemoveRock(i);
        }
    }

    public void ClickRock(int rIndex = 0)
    {
        // Levels 7 and up are ignored.
        if (rIndex >= 7) return;

        _checkAndRemoveRockUpgrade(rIndex);

        if (_addRock(rIndex))
        {
            SoundManager.instance.playTouch();
            _levelRockSelected = rIndex;
            _updateRockInfo();
            _updatePriceUI();
            _hideAutoSelectRock();
        }
        else
        {
            SoundManager.instance.playLand();
        }
    }

    /// <summary>
    /// Emptying the last slot switches the button back to auto-select mode; otherwise the price
    /// stays visible.
    /// </summary>
    public void ClickRemoveRock(int boxIndex = 0)
    {
        _removeRock(boxIndex);
        _updateRockInfo();
        _updatePriceUI();

        SoundManager.instance.playTouch();

        if (_isEmptyRocks())
        {
            _showAutoSelectRock();
        }
        else
        {
            _hideAutoSelectRock();
        }
    }

    /// <summary>
    /// Writes the working counts back to WeaponManager; the slotted rocks are already subtracted
    /// there, so they are consumed, and the slots are then cleared.
    /// </summary>
    void _removeRocksFromTmp()
    {
        for (int i = 0; i < tmpRockStorages.Length; i++)
        {
            WeaponManager.instance.setRockAmount(i, tmpRockStorages[i]);
        }

        //reset holder
        for (int i = 0; i < tmpRockUpgrades.Length; i++)
        {
            tmpRockUpgrades[i] = 100;
            RockBoxUpgrades[i].gameObject.SetActive(false);
        }
    }

    bool _isFullRocks()
    {
        bool isFull = true;
        for (int i = 0; i < tmpRockUpgrades.Length; i++)
        {
            if (tmpRockUpgrades[i] == 100)
            {
                isFull = false;
                break;
            }
        }

        return isFull;
    }

    bool _isEmptyRocks()
    {
        bool isEmpty = true;
        for (int i = 0; i < tmpRockUpgrades.Length; i++)
        {
            if (tmpRockUpgrades[i] != 100)
            {
                isEmpty = false;
                break;
            }
        }

        return isEmpty;
    }

    /// <summary>
    /// In price mode a shortage of coins opens the shop, while slots that are not all filled only
    /// play the failure sound.
    /// </summary>
    public void ClickUpgrade()
    {
        if (_isAutoSelectRock)
        {
            upgradeBtn.interactable = false;
            _autoSelectRocks();
        }
        else
        {
            if (Config.getTotalCoin() < _currentUpgradeCoin)
            {
                ShopUI.priorityTabIndex = 0;
                UpgradeCanvasHandler.instance.showShopPanel();
                SoundManager.instance.playLand();
            }
            else
            {
                if (_isFullRocks())
                {
                    SoundManager.instance.playTouch();
                    Config.removeCoin(_currentUpgradeCoin);

                    _removeRocksFromTmp();

                    // The reward is one rock one level above the slotted ones, saved straight
                    // after the coins and counts are changed.
                    WeaponManager.instance.addRockAmount((_levelRockSelected + 1), 1);
                    SecurePlayerPrefs.Save();

                    SoundManager.instance.playCatchedDiamond();
                    upgradeBtn.interactable = false;


                    // The button stays disabled and the slots stay hidden during the one-second
                    // reveal of the new rock.
                    _resetRockBoxUpgrades();
                    string path = "rocks/rock" + (_levelRockSelected + 1).ToString("D1");
                    newRockImg.sprite = Resources.Load<Sprite>(path);
                    newRockImg.gameObject.SetActive(true);
                    Invoke("_showNewRockAdded", 1.0f);
                }
                else
                {
                    SoundManager.instance.playLand();
                }
            }
        }
    }

    /// <summary>
    /// Ends the reveal by rebuilding the whole panel from WeaponManager, which also hides the new
    /// rock image.
    /// </summary>
    void _showNewRockAdded()
    {
        upgradeBtn.interactable = true;
        SoundManager.instance.playDart(0);
        _initInfo();
    }
}
