/*
 * A singleton holds the hero's life and power, shows each as a scaled bar with "current / max"
 * text, and controls the boss health bar. Start computes both maxima from WeaponManager hero
 * values plus magic-item percentage bonuses, fills both, and schedules periodic power
 * regeneration. Other code spends power with decreasePower, deals damage with decreaseLife, and
 * tops up with the refill methods; each change redraws its bar. Every power redraw also asks
 * GameManager to refresh the skill buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerManager : MonoBehaviour {
	public static PowerManager instance;
	public  Image lifeLine;
	public  Image powerLine;
	
	public Image bossLife;
	public Image bossLifeBg;
	public Image bossLifeIcon;
	/// <summary>
	/// 1000 means no boss is set, and loadBossAvatar then loads nothing.
	/// </summary>
	public static int currentBossIndex = 1000;

	
	public Text lifeTxt;
	public Text powerTxt;
	private int maxPower = 200;
	public GameObject bossPowerUI;
	public int powerRestoreStep;
	private int currentPower;
	
	private int maxLife =100;
	private int currentLife;
	// Use this for initialization
	private void Awake(){
		// The first instance is kept; any later duplicate destroys its own GameObject.
		if (instance == null) {
			
			instance = this;
		} else if (instance != this) {
			
			Destroy (gameObject);    
		} 
	}
	void Start () {
		setupCharacterPower (WeaponManager.currentActivePlayerIndex);
		refill ();
		// The interval is 60/(item 3 value + 60) seconds, so an item value of 0 gives one tick per
		// second and 60 gives one tick every half second.
		InvokeRepeating ("autoRestorePower",1f,60f/(WeaponManager.getMagicItemVal(3)+60));
		powerRestoreStep = WeaponManager.instance.getPowerRestoreStepCurrent();
		bossPowerUI.SetActive (false);
	}
	public void loadBossAvatar(){
		if (currentBossIndex !=1000) {
			// Avatar files are numbered from one, so boss index 0 loads "bossavatar/bossavatar1".
			string path = "bossavatar/bossavatar"+(currentBossIndex+1).ToString();
			bossLifeIcon.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
		}
	}
	public void showBossUI(){
		bossPowerUI.SetActive (true);
	}
	public void hideBossUI(){
		bossPowerUI.SetActive (false);
	}
	public static PowerManager getInstance(){
		return instance;
	}
	public void initPower(){
	}
	public void setupCharacterPower(int characterIndex){
		maxPower = WeaponManager.instance.getHeroPowerCurrent();
		maxLife  = WeaponManager.instance.getHeroHealthCurrent ();
		
		// The bonus is a percentage of the base, so a base of 200 with an item value of 10 gives
		// 200 + 20 = 220, and the int cast drops fractions.
		maxPower += (int)(WeaponManager.getMagicItemVal (2) * maxPower/ 100f);
		maxLife  += (int)(WeaponManager.getMagicItemVal (0) * maxLife/ 100f);
	}
	public int getCurrentPower(){
		return currentPower;
	}
	private void autoRestorePower(){
		if(Config.isPlayingGame()){
			// Power regenerates only while a game is being played and power is below max, and any
			// overshoot is clamped to max.
			if(currentPower < maxPower){
				currentPower += powerRestoreStep;
				if(currentPower > maxPower){
					currentPower = maxPower;
				}
				updateUIPower();
			}
		}
	}
	public void refill(){
		currentPower = maxPower;
		currentLife = maxLife;
		updateUI ();
	}
	public void refillPower(){
		currentPower = maxPower;
		updateUIPower ();
	}
	public void refillPower(int val){		
		currentPower += val;
		if(currentPower > maxPower){
			currentPower = maxPower;
		}
		updateUIPower ();
	}
	public void refillLife(){
		currentLife = maxLife;
		updateUILife();
	}
	public void refillLife(int val){		
		currentLife += val;

		if(currentLife > maxLife){
			currentLife = maxLife;
		}
		updateUILife ();
	}
	
	public void setBossLife(float lifeVal){
		// An exact 0 hides the bar, its background and the icon; any other value shows them and
		// sets the bar width.
		if (lifeVal == 0) {
			bossLife.enabled = false;
			bossLifeBg.enabled = false;
			bossLifeIcon.enabled = false;
		
		} else {
			bossLife.enabled = true;
			bossLifeBg.enabled = true;
			bossLifeIcon.enabled = true;
			bossLife.transform.localScale = new Vector3(lifeVal ,1f,1f);			
		}
	}
	public bool decreasePower(int val){
		// Spending all remaining power is allowed; a larger cost leaves power unchanged and
		// returns false.
		if (val <= currentPower) {
			currentPower-=val;
			updateUIPower();
			return true;
		}
		return false;
	}
	public bool decreaseLife(int val){
		// The hit sound plays on every call. Damage equal to remaining life leaves 0 and play goes
		// on; only larger damage ends the game, with life left unchanged.
		SoundManager.getInstance ().playMetalHit ();
		if (val <= currentLife) {
			currentLife-=val;
			updateUILife();
			Player.getInstance().hurtMeEffect();
			return true;
		} else {
		    SoundManager.getInstance ().playExploise ();
			GameManager.getInstance().endGame(false);
		}
		return false;
		
	}
	public void updateUI(){
		updateUILife ();
		updateUIPower ();
	}
	public void updateUILife(){
		float lifeVal = (float)currentLife / maxLife;
		lifeLine.transform.localScale = new Vector3(lifeVal ,1f,1f);
		lifeTxt.text = currentLife.ToString () + " / " + maxLife;
		
		// For Arabic, the text is rebuilt through Lang.fixNumber.
		if(Lang.instance.getLangCode() == "ar") {
			lifeTxt.text = Lang.instance.fixNumber(currentLife.ToString () + " / " + maxLife);
		}
	}
	public void updateUIPower(){
		float powerVal = (float)currentPower / maxPower;
		powerLine.transform.localScale = new Vector3(powerVal ,1f,1f);
		powerTxt.text = currentPower.ToString () + " / " + maxPower;
		if(Lang.instance.getLangCode() == "ar") {
			powerTxt.text = Lang.instance.fixNumber(currentPower.ToString () + " / " + maxPower);
		}
		// The skill button refresh is skipped when no GameManager instance exists.
		if (GameManager.getInstance () != null) {
			GameManager.getInstance().updateSkillButtonUI();
		}
		
	}
}
