/*
 * Keeps one persistent instance that holds the active hero's stat and price tables and its cached
 * sword and skill levels, and computes rock, gem and magic-item rewards. Most state lives in
 * SecurePlayerPrefs under keys that get a hero-index suffix for every hero except hero 0. Awake
 * reads the active index and then loads levels and tables. setActivePlayerIndex later repeats that
 * load for another hero. The two reward methods pick random amounts, grant them at once through
 * Config.addGems and addRockAmount, and return the same amounts in a nine-slot array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class WeaponManager : MonoBehaviour
{
	[HideInInspector]
	public int[] heroPowers;		//Hero Base Power by Level
	[HideInInspector]
	public int[] heroHealths;		//Hero Base Health by Level
	[HideInInspector]
	public int[] swordPowers;
	[HideInInspector]
	public int[] skill1Powers;
	[HideInInspector]
	public int[] skill2Powers;
	[HideInInspector]
	public int[] skill3Powers;
	[HideInInspector]
	public int[] skill3Limits;
	[HideInInspector]
	public int[] skill4Powers;
	[HideInInspector]
	public int[] priceHeros;
	[HideInInspector]
	public int[] priceSwords;
	[HideInInspector]
	public int[] priceSkill1s;
	[HideInInspector]
	public int[] priceSkill2s;
	[HideInInspector]
	public int[] priceSkill3s;
	[HideInInspector]
	public int[] priceSkill4s;
	[HideInInspector]
	public int[] EUUpgrades;

	/// <summary>
	/// Backing field for the instance property; set by the first Awake to run.
	/// </summary>
	private static WeaponManager _instance = null;

    private int _swordLevel;
	private int _skill1Level;
	private int _skill2Level;
	private int _skill3Level;
	private int _skill4Level;

	public PlayerDefinition[] playerDefinesPrefabs;
    private int _activePlayer;
	private PlayerDefinition _currentPlayerDefine;
        
    public string[] playerNames;

    public string[] hero0SkillNames;
    public string[] hero1SkillNames;
    public string[] hero2SkillNames;
    public string[] hero3SkillNames;
    public string[] hero4SkillNames;


    public static WeaponManager instance
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }


    /// <summary>
    /// The first object to wake becomes the shared instance. A later duplicate is destroyed, but
    /// Destroy is deferred to the end of the frame, so the rest of this method still runs for it.
    /// </summary>
    void Awake()
	{

		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy (gameObject);
		}
        


        // Reads the persisted hero index; the level keys and the prefab chosen below both depend
        // on it.
        _activePlayer = currentActivePlayerIndex;

		// Must run after _activePlayer is set, because the level keys are built from it.
		_initSkillLevels();

        _initCurrentPlayerSetting();

        DontDestroyOnLoad(gameObject);
	}


    // Use this for initialization
    void Start ()
	{
	}


    /// <summary>
    /// Highest valid index into playerDefinesPrefabs; for example, 5 prefabs give 4.
    /// </summary>
    public int getMaxPlayerIndexSupport()
    {
        return playerDefinesPrefabs.Length-1;
    }


    /// <summary>
    /// Fills the five cached levels for the active hero; a key that was never saved reads as level
    /// 0.
    /// </summary>
    private void _initSkillLevels()
    {
        _swordLevel = SecurePlayerPrefs.GetInt(_getPrefKeyStringForCurrentHero("player_sword_level"), 0);
        _skill1Level = SecurePlayerPrefs.GetInt(_getPrefKeyStringForCurrentHero("player_skill1_level"), 0);
        _skill2Level = SecurePlayerPrefs.GetInt(_getPrefKeyStringForCurrentHero("player_skill2_level"), 0);
        _skill3Level = SecurePlayerPrefs.GetInt(_getPrefKeyStringForCurrentHero("player_skill3_level"), 0);
        _skill4Level = SecurePlayerPrefs.GetInt(_getPrefKeyStringForCurrentHero("player_skill4_level"), 0);
	}


	/// <summary>
	/// The default 100 means the active hero. Any other value loads that hero's saved levels into
	/// the same cached fields used by the getters below.
	/// </summary>
	public void refreshSkillLevel(int heroIndex = 100)
	{
		this._swordLevel = SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_sword_level", heroIndex), 0);
		this._skill1Level = SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_skill1_level", heroIndex), 0);
		this._skill2Level = SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_skill2_level", heroIndex), 0);
		this._skill3Level = SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_skill3_level", heroIndex), 0);
		this._skill4Level = SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_skill4_level", heroIndex), 0);
	}



	/// <summary>
	/// Reads a saved level without touching the cache. Skill 0 is the sword; skill 3 for hero 2
	/// reads "player_skill3_level2".
	/// </summary>
	public int directGetSkillLevel ( int _skillIndex ,  int _heroIndex )
	{
		if (_skillIndex == 0) {
			return SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_sword_level", _heroIndex), 0);
		}

		return SecurePlayerPrefs.GetInt(_getKeyByHeroIndex("player_skill" + _skillIndex.ToString("D1") + "_level", _heroIndex), 0);
	}

	/// <summary>
	/// Writes to the same keys as directGetSkillLevel without updating the cached fields, so
	/// getSkillNLevel keeps returning the old value until refreshSkillLevel runs.
	/// </summary>
	public void directSetSkillLevel ( int _skillIndex ,  int _heroIndex , int _levelIndex)
	{
		if (_skillIndex == 0) {
			SecurePlayerPrefs.SetInt(_getKeyByHeroIndex("player_sword_level", _heroIndex), _levelIndex);
		}else{
			SecurePlayerPrefs.SetInt(_getKeyByHeroIndex("player_skill" + _skillIndex.ToString("D1") + "_level", _heroIndex), _levelIndex);
		}
	}



    /// <summary>
    /// Destroys the previous cloned definition, if there is one, before cloning the prefab for
    /// _activePlayer. The index must be within playerDefinesPrefabs.
    /// </summary>
    private void _initCurrentPlayerSetting()
    {
        if (_currentPlayerDefine != null) Destroy(_currentPlayerDefine.gameObject);
        _currentPlayerDefine = Instantiate(playerDefinesPrefabs[_activePlayer]);


        // These fields point at the same arrays as the new clone, so changes made through them,
        // such as applyMagicItem, are changes to the clone's arrays. Reloading swaps in fresh
        // arrays and drops any such changes.
        heroPowers = _currentPlayerDefine.heroPowers;
        heroHealths = _currentPlayerDefine.heroHealths;
        swordPowers = _currentPlayerDefine.swordPowers;
        skill1Powers = _currentPlayerDefine.skill1Powers;
        skill2Powers = _currentPlayerDefine.skill2Powers;
        skill3Powers = _currentPlayerDefine.skill3Powers;
        skill3Limits = _currentPlayerDefine.skill3Limits;
        skill4Powers = _currentPlayerDefine.skill4Powers;
        priceHeros = _currentPlayerDefine.priceHeros;
        priceSwords = _currentPlayerDefine.priceSwords;
        priceSkill1s = _currentPlayerDefine.priceSkill1s;
        priceSkill2s = _currentPlayerDefine.priceSkill2s;
        priceSkill3s = _currentPlayerDefine.priceSkill3s;
        priceSkill4s = _currentPlayerDefine.priceSkill4s;
        EUUpgrades = _currentPlayerDefine.EUUpgrades;

    }



    /// <summary>
    /// Hero 0 uses the bare key and any other hero appends its index, so "player_sword_level"
    /// becomes "player_sword_level3" for hero 3.
    /// </summary>
    private string _getPrefKeyStringForCurrentHero(string s)
    {
		if (this._activePlayer == 0) {
			return s;
		}

        return s + _activePlayer.ToString("D1");
    }

    /// <summary>
    /// Changes only the in-memory index; the stored startup index is written only through
    /// currentActivePlayerIndex. The order matters: levels and tables are reloaded after the index
    /// changes.
    /// </summary>
    public void setActivePlayerIndex(int indexP)
    {
        this._activePlayer = indexP;

        this._initSkillLevels();
		this._initCurrentPlayerSetting ();
		this.refreshSkillLevel (this._activePlayer);
    }



    public int getActivePlayerIndex()
    {
        return this._activePlayer;
    }



    //////////////////////////////////////////////////////////////////////////
    // Hero Level System

    public int getHeroLevel(int heroIndex = 100)
    {
		// Same rule as _getKeyByHeroIndex: 100 selects the active hero and hero 0 keeps the bare
		// key.
		int aIndex = heroIndex;
		if (aIndex == 100) {
			// 100 = use current hero index
			aIndex = this.getActivePlayerIndex ();
		}

		string keyLevel = "max_hero_level";
		if (aIndex != 0) {
			keyLevel += aIndex;
		}

		// The stored level is used directly as an index into heroPowers and heroHealths, so it
		// must stay below their lengths.
		return SecurePlayerPrefs.GetInt (keyLevel, 0);
    }

    public void setHeroLevel(int l, int heroIndex = 100)
    {
		int aIndex = heroIndex;
		if (aIndex == 100) {
			// 100 = use current hero index
			aIndex = this.getActivePlayerIndex ();
		}

		string keyLevel = "max_hero_level";
		if (aIndex != 0) {
			keyLevel += aIndex;
		}

        // Writes the value as given, with no range check against the table lengths.
        SecurePlayerPrefs.SetInt (keyLevel, l);
    }

	public int getHeroPowerCurrent()
	{
		// Reads the level from prefs on every call instead of from a cached value.
		return heroPowers [this.getHeroLevel()];
	}

	public int getHeroPowerByLevel(int l)
	{
		return heroPowers [l];
	}

	public int getHeroHealthCurrent()
	{
		return heroHealths [this.getHeroLevel()];
	}

	public int getHeroHealthByLevel(int l)
	{
		return heroHealths [l];
	}

	//////////////////////////////////////////////////////////////////////////
	// Sword Upgrading System

	public void setSwordLevel (int l, int heroIndex = 100)
	{
		// Unlike the skill setters, this overwrites the cache and the key even when the new level
		// is lower. The cached field changes even when heroIndex names a hero other than the
		// active one.
		_swordLevel = l;
		SecurePlayerPrefs.SetInt (this._getKeyByHeroIndex("player_sword_level", heroIndex), l);
	}

	public int getSwordLevel ()
	{
		return this._swordLevel;
	}


    

	public void setSkill1Level (int l, int heroIndex = 100)
	{
		// The level can only go up: an equal or lower value leaves both the cache and the saved
		// key unchanged.
		if (l > this._skill1Level) {
			this._skill1Level = l;
			SecurePlayerPrefs.SetInt (this._getKeyByHeroIndex("player_skill1_level", heroIndex), l);
		}
	}

	public int getSkill1Level ()
	{
		return this._skill1Level;
	}

	public int getSkill2Level ()
	{
		return this._skill2Level;
	}

	public int getSkill3Level ()
	{
		return this._skill3Level;
	}

	public int getSkill4Level ()
	{
		return this._skill4Level;
	}

	public void setSkill2Level (int l, int heroIndex = 100)
	{
		if (l > this._skill2Level) {
			this._skill2Level = l;
			SecurePlayerPrefs.SetInt (this._getKeyByHeroIndex("player_skill2_level", heroIndex), l);
		}
	}

	public void setSkill3Level (int l, int heroIndex = 100)
	{
		if (l > this._skill3Level) {
			this._skill3Level = l;
			SecurePlayerPrefs.SetInt (this._getKeyByHeroIndex("player_skill3_level", heroIndex), l);
		}
	}

	public void setSkill4Level (int l, int heroIndex = 100)
	{
		if (l > this._skill4Level) {
			this._skill4Level = l;
			SecurePlayerPrefs.SetInt (this._getKeyByHeroIndex("player_skill4_level", heroIndex), l);
		}
	}

	//////////////////////////////////////////////////////////////////////////
	// Power Calc
	public void applyMagicItem ()
	{
		// Changes the current tables in place, so each further call applies the bonuses again on
		// top of the earlier ones.
		int ii = 0;

		// hero health  in %
		int hero_health_percent = WeaponManager.getMagicItemVal(0);
		// A percent of 10 gives 1.1, so a health of 95 becomes (int)104.5 = 104; the cast drops
		// the fraction.
		float hero_health_multiplier = (float)(100 + hero_health_percent) / 100;
		for (ii = 0; ii < this.heroHealths.Length; ii++) {
			this.heroHealths[ii] = (int) (this.heroHealths[ii] * hero_health_multiplier);
		}

		
		// sword power
		int sword_power = WeaponManager.getMagicItemVal(1);
		for (ii = 0; ii < this.swordPowers.Length; ii++) {
			// The sword bonus is a flat amount added to every level, not a percentage.
			this.swordPowers[ii] += sword_power;
		}

		//skill - use parameter %
		int hero_power_percent = WeaponManager.getMagicItemVal(2);
		float hero_power_multiplier = (float)(100 + hero_power_percent) / 100;
		for (ii = 0; ii < this.heroPowers.Length; ii++) {
			this.heroPowers[ii] = (int) (this.heroPowers[ii] * hero_power_multiplier);
		}
	}

	public int getSwordPowerCurrent ()
	{
		// Each getter here indexes its table by the cached level; a level past the table's end
		// throws.
		return this.swordPowers [getSwordLevel ()];
	}

	public int getSkill1PowerCurrent ()
	{
		return this.skill1Powers [getSkill1Level ()];
	}

	public int getSkill2PowerCurrent ()
	{
		return this.skill2Powers [getSkill2Level ()];
	}

	public int getSkill3PowerCurrent ()
	{
		return this.skill3Powers [getSkill3Level ()];
	}

	public int getSkill3LimitCurrent ()
	{
		return this.skill3Limits [getSkill3Level ()];
	}

	public int getSkill4PowerCurrent ()
	{
		return this.skill4Powers [getSkill4Level ()];
	}



	/// <summary>
	/// Maps a weapon tag to the current power for that slot. Both skill2 tags share a value, and
	/// any unknown tag returns 10.
	/// </summary>
	public int getPowerByTag (string tagString)
	{
		int back_power = 10;

		switch (tagString) {
		case "ninja_weapon_hand":
			back_power = getSwordPowerCurrent ();
			break;
		case "ninja_weapon_skill1":
			back_power = getSkill1PowerCurrent ();
			break;
		case "ninja_weapon_skill2":
		case "ninja_weapon_skill2_prepare":
			back_power = getSkill2PowerCurrent ();
			break;
		case "ninja_weapon_skill3":
			back_power = getSkill3PowerCurrent ();
			break;
		case "ninja_weapon_skill4":
			back_power = getSkill4PowerCurrent ();
			break;

		default:
			back_power = 10;
			break;
		}

		return back_power;
	}


	//////////////////////////////////////////////////////////////////////////
	// Restore Power System

	public int getPowerRestoreLevel ()
	{
		return SecurePlayerPrefs.GetInt ("power_restore_level", 0);
	}

	public void setPowerRestoreLevel (int val)
	{
		SecurePlayerPrefs.SetInt ("power_restore_level", val);
	}

	public int getPowerRestoreStepCurrent ()
	{
		// Level 0 gives step 1, so the step is always one more than the stored level.
		return this.getPowerRestoreLevel () + 1;

	
	}

    // for multi players
    public static int currentActivePlayerIndex
    {
        get
        {
            return PlayerPrefs.GetInt("active_player_index", 0);
        }
        set
        {
            PlayerPrefs.SetInt("active_player_index", value);
        }
    }


    public string getPlayerName(int playerIndex = 0)
    {
        // Throws if playerIndex is outside playerNames.
        return this.playerNames[playerIndex];
    }


	public int getRockAmount (int rIndex = 0)
	{
		// Each rock tier has its own key, for example "rock_amount_2".
		return SecurePlayerPrefs.GetInt ("rock_amount_" + rIndex.ToString("D1"), 0);
	}

	public void setRockAmount (int rIndex, int numOfRock)
	{
		SecurePlayerPrefs.SetInt ("rock_amount_" + rIndex.ToString("D1"), numOfRock);
	}

	/// <summary>
	/// Deducts only when the stored count covers the request; otherwise it returns false and leaves
	/// the count unchanged.
	/// </summary>
	public bool removeRockAmount (int rIndex, int numOfRock)
	{
		int currentRocks = getRockAmount(rIndex);
		if (currentRocks >= numOfRock) {
			currentRocks -= numOfRock;
			SecurePlayerPrefs.SetInt ("rock_amount_" + rIndex.ToString("D1"), currentRocks);
			return true;
		}

		return false;
	}

	public void addRockAmount (int rIndex, int numOfRock)
	{
		// Reads the stored count and writes back the sum; there is no upper bound.
		this.setRockAmount(rIndex, getRockAmount(rIndex) + numOfRock);
	}

    /// <summary>
    /// Cost is base^(level+1), where the base is 2 for skills 0–1, 3 for skills 2–3 and 4 for the
    /// rest. Skill 2 at level 1 costs 3^2 = 9. A negative heroIndex gives 0.
    /// </summary>
    public int getUpgradeSkillGemsAmount(int heroIndex, int skillIndex, int levelIndex)
    {
        int back = 0;
        if (heroIndex >= 0)
        {
            if (skillIndex < 2)
            {
                back = _pow(2, levelIndex + 1);
            }
            else if (skillIndex < 4)
            {
                back = _pow(3, levelIndex + 1);
            }
            else
            {
                back = _pow(4, levelIndex + 1);
            }
        }
        return back;
    }

    public int getCombineRockCoinAmount(int rIndex)
    {
        // 2^(rIndex+1) × 100, so tier 2 costs 800.
        return this._pow(2, rIndex + 1) * 100;
    }


    public string getSkillHeroName(int heroIndex, int skillIndex)
    {
        string back = "Unknown";

        // Heroes outside 0–4 return "Unknown". skillIndex must fit that hero's array.
        switch (heroIndex)
        {
            case 0:
                back = hero0SkillNames[skillIndex];
                break;
            case 1:
                back = hero1SkillNames[skillIndex];
                break;
            case 2:
                back = hero2SkillNames[skillIndex];
                break;
            case 3:
                back = hero3SkillNames[skillIndex];
                break;
            case 4:
                back = hero4SkillNames[skillIndex];
                break;


        }

        return back;
    }

    /// <summary>
    /// Repeated multiplication with no overflow check. An exponent of 0 or less returns 1.
    /// </summary>
    private int _pow(int num1, int num2)
    {
       int back = 1;
        for(int ii=0 ; ii<num2 ; ii++)
        {
            back *= num1;
        }

        return back;
    }


    public static int getRockEU(int rIndex)
    {
        // Each entry is three times the one before. An index outside 0–9 throws.
        int[] rockEU = new int[]{10, 30, 90, 270, 810, 2430, 7290, 21870, 65610, 196830 };
        return rockEU[rIndex];
    }


	 
	/// <summary>
	/// Shared key builder. 100 means the active hero, hero 0 keeps the bare key, and any other hero
	/// appends its index.
	/// </summary>
	private string _getKeyByHeroIndex(string myKey, int heroIndex)
	{
		int aIndex = heroIndex;
		if (aIndex == 100) {
			// 100 = use current hero index
			aIndex = this.getActivePlayerIndex ();
		}

		string keyLevel = myKey;
		if (aIndex != 0) {
			keyLevel += aIndex;
		}

		return keyLevel;
	}

    //////////////////////////////////////////////////////////////////////////
    // for Magic items system!!!
    public static int getMagicItemLevel(int itemIndex)
    {
        return SecurePlayerPrefs.GetInt("magic_item_lv_" + itemIndex.ToString("D1"), 0);
    }


    public static void setMagicItemLevel(int itemIndex, int newLevel)
    {
        SecurePlayerPrefs.SetInt("magic_item_lv_" + itemIndex.ToString("D1"), newLevel);
    }


    /// <summary>
    /// Items 0–2 return their level unchanged. Item 3 returns five times the level, so level 4
    /// gives 20. Any other index returns 0.
    /// </summary>
    public static int getMagicItemVal(int itemIndex, int itemLevel)
    {
        int back = 0;

        switch (itemIndex)
        {
            case 0:     // Max Hero Health(%)
                return itemLevel;
            case 1:     // Sword Power
                return itemLevel;
            case 2:     // Skill Power(%)
                return itemLevel;
            case 3:     // Rocks Get(%)
                back = 5 * itemLevel;
                break;

        }

        return back;
    }

    /// <summary>
    /// Uses the saved level of the item.
    /// </summary>
    public static int getMagicItemVal(int itemIndex)
    {
        return getMagicItemVal(itemIndex, getMagicItemLevel(itemIndex));
    }

    /// <summary>
    /// Item 3 and any unrecognised index share the cap of 30.
    /// </summary>
    public static int getMagicItemMaxLevel(int itemIndex)
    {
        switch (itemIndex)
        {
            case 0:     // Max Hero Health(%)
                return 50;
            case 1:     // Sword Power
                return 20;
            case 2:     // Skill Power(%)
                return 50;
            case 3:     // Rocks Get(%)
            default:
                return 30;
        }
    }

    /// <summary>
    /// Price grows geometrically with the level. Item 0 at level 2 is 110 × 1.3² ≈ 185.9, which
    /// rounds to 186. Unknown items cost 0.
    /// </summary>
    public static int getMagicItemUpgradePrice(int itemIndex, int upgradeLevel)
    {
        int back = 0;

        switch (itemIndex)
        {
            case 0:     // Max Hero Health(%)
                back = _getPriceN(upgradeLevel, 110, 1.3f);
                break;
            case 1:     // Sword Power
                back = _getPriceN(upgradeLevel, 200, 1.65f);
                break;
            case 2:     // Skill Power(%)
                back = _getPriceN(upgradeLevel, 130, 1.3f);
                break;
            case 3:     // Rocks Get(%)
                back = _getPriceN(upgradeLevel, 150, 1.5f);
                break;
          
        }

        return back;
    }

    static private int _getPriceN(int numIndex, int baseNum, float increaseNum)
    {
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even one,
        // instead of truncating.
        return System.Convert.ToInt32(baseNum * Mathf.Pow(increaseNum, numIndex));
    }


	/// <summary>
	/// Counts how many first-time stage clears have received the extra 5 gems. Stored in plain
	/// PlayerPrefs.
	/// </summary>
	private int _rewardGemsIndex {

		get{

			return PlayerPrefs.GetInt("reward_gems_index", 0);
		}

		set{

			PlayerPrefs.SetInt("reward_gems_index", value);
		}
	}

    // for battles rewards...
	public int[] getRewardRockBattle( bool isWin )
	{
		// The reward band depends on the active hero's stored level.
		int hero_level = this.getHeroLevel ();
		// Slots 0–5 are rock tiers and slot 8 is the gem count. The grant loop below treats slots
		// 0–7 as rock tiers.
		int[] rStatus = {0,0,0,0,0,0,0,0,0};

		if (isWin) {

				if (hero_level < 4) {
					// 0~3
					rStatus[0] = _getRandomRock(2f, 5, 1);
					// With minVal 0, this slot is zero about half the time when maxRandom is 2.
					rStatus[1] = _getRandomRock(2f, 3, 0);
					rStatus[8] = 1;
				}else if (hero_level < 8) {
					// 4~7
					rStatus[0] = _getRandomRock(2f, 6, 1);
					rStatus[1] = _getRandomRock(2f, 5, 1);
					rStatus[2] = _getRandomRock(2f, 3, 1);
					rStatus[8] = 1;
				}else if (hero_level < 12) {
					// 8~11
					rStatus[0] = _getRandomRock(2f, 5, 0);
					rStatus[1] = _getRandomRock(2f, 4, 0);
					rStatus[2] = _getRandomRock(2f, 3, 0);
					rStatus[3] = _getRandomRock(2f, 3, 1);
					rStatus[8] = 2;
				}else if (hero_level < 16) {
					// 12~15
					rStatus[0] = _getRandomRock(2f, 6, 0);
					rStatus[1] = _getRandomRock(2f, 6, 0);
					rStatus[2] = _getRandomRock(2f, 4, 0);
					rStatus[3] = _getRandomRock(2f, 2, 0);
					rStatus[4] = _getRandomRock(2f, 2, 1);
					rStatus[8] = 2;
				}else if (hero_level < 18) {
					// 16~17
					rStatus[0] = _getRandomRock(2f, 10, 0);
					rStatus[1] = _getRandomRock(2f, 8, 0);
					rStatus[2] = _getRandomRock(2f, 6, 0);
					rStatus[3] = _getRandomRock(2f, 4, 0);
					rStatus[4] = _getRandomRock(2f, 3, 0);
					rStatus[5] = _getRandomRock(2f, 3, 1);
					rStatus[8] = 3;
				} else {
					// 18~
					rStatus[0] = _getRandomRock(2f, 12, 0);
					rStatus[1] = _getRandomRock(2f, 10, 0);
					rStatus[2] = _getRandomRock(2f, 10, 0);
					rStatus[3] = _getRandomRock(2f, 8, 0);
					rStatus[4] = _getRandomRock(2f, 6, 0);
					// minVal 2 forces a result of 2–4 every time, and maxRandom is then ignored.
					rStatus[5] = _getRandomRock(2f, 4, 2);
					rStatus[8] = 4;
				}
		} else {
			// lose ...... gems same!

				rStatus[0] = _getRandomRock(3f, 2, 0);

				// On a loss, higher tiers open as the hero level passes 3, 5, 8, 12 and 15. Slot 8
				// stays 0, so a loss grants no gems.
				if (hero_level > 3) {
					rStatus[1] = _getRandomRock(3f, 2, 0);
				} 
				if (hero_level > 5) {
					rStatus[2] = _getRandomRock(4f, 2, 0);
				}
				if (hero_level > 8) {
					rStatus[3] = _getRandomRock(5f, 2, 0);
				}
				if (hero_level > 12) {
					rStatus[4] = _getRandomRock(6f, 2, 0);
				}
				if (hero_level > 15) {
					rStatus[5] = _getRandomRock(7f, 2, 0);
				}
		}

		// Rewards are granted here, before returning, so each call adds to the saved totals. The
		// returned array only reports what was given.
		if (rStatus [8] > 0) {
			Config.addGems (rStatus [8]);
		}

		//for rock amount!
		for (int ii = 0; ii < 8; ii++) {
			if (rStatus[ii] > 0) {
				this.addRockAmount(ii, rStatus[ii]);
			}
		}

		return rStatus;
	}


	/// <summary>
	/// <returns>return index value of rock amount</returns>
	/// </summary>
	public int[] getRewardRocks( bool isWin, int stageNum )
	{
		// Same slot layout as getRewardRockBattle.
		int[] rStatus = {0,0,0,0,0,0,0,0,0};

		if (isWin) {

				// Marks the stage as rewarded before filling the amounts, so only the first win on
				// each stage reaches the fixed and higher tables below.
				if (PlayerPrefs.GetInt("is_rewarded_rocks" + stageNum.ToString("D1"), 0) == 0) {
					// for first complete stage!!
					PlayerPrefs.SetInt("is_rewarded_rocks" + stageNum.ToString("D1"), 1);

                    if (stageNum == 0)
                    {   // easy!!!
                        rStatus[0] = 4;
                        rStatus[1] = 3;
                        rStatus[8] = 1;
                    }
                    else if (stageNum == 1)
                    {
                        rStatus[0] = 5;
                        rStatus[1] = 3;
                        rStatus[8] = 5;
                    }
                    else if (stageNum == 2)
                    {
                        // Stage 2 gives fixed rocks and no gems.
                        rStatus[0] = 2;
                        rStatus[1] = 2;
                    }
                    else if (stageNum < 10) {
                        rStatus[0] = _getRandomRock(2f, 6, 2);
                        rStatus[1] = _getRandomRock(2f, 4, 0);
                        rStatus[8] = 1;
                    } else if (stageNum < 20) {
                        rStatus[0] = _getRandomRock(2f, 8, 2);
                        rStatus[1] = _getRandomRock(2f, 6, 1);
                        rStatus[2] = _getRandomRock(2f, 4, 1);
                        rStatus[8] = 2;
                    } else if (stageNum < 30) {
                        rStatus[0] = _getRandomRock(2f, 8, 0);
                        rStatus[1] = _getRandomRock(2f, 6, 0);
                        rStatus[2] = _getRandomRock(2f, 4, 0);
                        rStatus[3] = _getRandomRock(2f, 4, 1);
                        rStatus[8] = 3;
                    } else if (stageNum < 40) {
                        rStatus[0] = _getRandomRock(2f, 10, 0);
                        rStatus[1] = _getRandomRock(2f, 8, 0);
                        rStatus[2] = _getRandomRock(2f, 6, 0);
                        rStatus[3] = _getRandomRock(2f, 4, 0);
                        rStatus[4] = _getRandomRock(2f, 4, 1);
                        rStatus[8] = 4;
                    } else if (stageNum < 50) {
                        rStatus[0] = _getRandomRock(2f, 12, 0);
                        rStatus[1] = _getRandomRock(2f, 10, 0);
                        rStatus[2] = _getRandomRock(2f, 8, 0);
                        rStatus[3] = _getRandomRock(2f, 6, 0);
                        rStatus[4] = _getRandomRock(2f, 4, 0);
                        rStatus[5] = _getRandomRock(2f, 4, 1);
                        rStatus[8] = 5;
                    } else {
                        rStatus[0] = _getRandomRock(2f, 16, 0);
                        rStatus[1] = _getRandomRock(2f, 14, 0);
                        rStatus[2] = _getRandomRock(2f, 12, 0);
                        rStatus[3] = _getRandomRock(2f, 10, 0);
                        rStatus[4] = _getRandomRock(2f, 8, 0);
                        rStatus[5] = _getRandomRock(2f, 4, 2);
                        rStatus[8] = 6;
                    }

					// for Promotion!!
					if (this._rewardGemsIndex < 2) {
						rStatus[8] += 5;
						this._rewardGemsIndex ++;
					}
				} else { //for not first game!


					// Repeat wins fill only rock slots and never set gems.
					if (stageNum < 10) {

						rStatus[0] = 1;
						rStatus[1] = _getRandomRock(3f, 2, 0);
					} else if (stageNum < 20) {

						rStatus[0] = _getRandomRock(3f, 2, 0);
						rStatus[1] = 1;
						rStatus[2] = _getRandomRock(3f, 2, 0);
					} else if (stageNum < 30) {

						rStatus[0] = _getRandomRock(2f, 3, 0);
						rStatus[1] = 1;
						rStatus[2] = _getRandomRock(4f, 2, 0);
						rStatus[3] = _getRandomRock(3f, 2, 0);
						rStatus[4] = _getRandomRock(5f, 1, 0);
					} else if (stageNum < 40) {
						
						rStatus[0] = _getRandomRock(2f, 3, 0);
						rStatus[1] = _getRandomRock(2f, 3, 0);
						rStatus[2] = 1;
						rStatus[3] = _getRandomRock(3f, 3, 0);
						rStatus[4] = _getRandomRock(5f, 2, 0);
						rStatus[5] = _getRandomRock(7f, 1, 0);
					} else if (stageNum < 50) {
						
						rStatus[0] = _getRandomRock(2f, 3, 0);
						rStatus[1] = _getRandomRock(2f, 3, 0);
						rStatus[2] = _getRandomRock(3f, 3, 0);
						rStatus[3] = 1;
						rStatus[4] = _getRandomRock(3f, 3, 0);
						rStatus[5] = _getRandomRock(5f, 1, 0);
					} else {
						
						rStatus[0] = _getRandomRock(2f, 4, 0);
						rStatus[1] = _getRandomRock(2f, 4, 0);
						rStatus[2] = _getRandomRock(3f, 4, 0);
						rStatus[3] = _getRandomRock(3f, 4, 0);
						rStatus[4] = _getRandomRock(3f, 3, 0);
						rStatus[5] = _getRandomRock(3f, 3, 0);
					}
				}

		} else {
			// lose ...... gems

                rStatus[0] = _getRandomRock(2f, 2, 0);

                // An extra 3 tier-0 rocks are given on stage 0 while Config.getNumOfPlay() is 2 or
                // less.
                if (stageNum == 0 && Config.getNumOfPlay () <= 2) { // easy!!!
                    rStatus[0] += 3;
                }
				// Thresholds are strict: a loss on stage 10 still yields only tier 0.
				if (stageNum > 10) {
					rStatus[1] = _getRandomRock(3f, 2, 0);
				} 
				if (stageNum > 20) {
					rStatus[2] = _getRandomRock(4f, 2, 0);
				}
				if (stageNum > 30) {
					rStatus[3] = _getRandomRock(5f, 2, 0);
				}
				if (stageNum > 40) {
					rStatus[4] = _getRandomRock(6f, 2, 0);
				}
				if (stageNum > 50) {
					rStatus[5] = _getRandomRock(7f, 2, 0);
				}
		}



		// As in getRewardRockBattle, gems and rocks are saved before the array is returned.
		if (rStatus [8] > 0) {
			Config.addGems (rStatus [8]);
		}

		//for rock amount!
		for (int ii = 0; ii < 8; ii++) {
			if (rStatus[ii] > 0) {
				this.addRockAmount(ii, rStatus[ii]);
			}
		}

		return rStatus;

        

	}


	/// <summary>
	/// When minVal &gt; 0, the result is uniform in [minVal, maxVal], since Random.Range excludes
	/// the int maximum. Otherwise a float roll in [0, maxRandom] above 1 returns 0, so something is
	/// paid about 1/maxRandom of the time. (3f, 2) then yields 1 or 2 roughly a third of the time.
	/// </summary>
	private int _getRandomRock( float maxRandom, int maxVal, int minVal = 0)
	{
		if (minVal > 0) {
			return UnityEngine.Random.Range(minVal, maxVal + 1);
		}

		float getR = UnityEngine.Random.Range(0f,  maxRandom);
		if (getR > 1f) {
			return 0;
		}

		// A maxVal of 1 or less still returns 1 once the roll passes.
		if (maxVal <= 1) {
			return 1;
		}

		return UnityEngine.Random.Range(1, maxVal + 1);
	}
}
