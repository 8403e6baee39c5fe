/*
 * Runs the free-coins screen. A single instance loads the coin total from SecurePlayerPrefs and
 * displays it, and grants 200 or 500 coins on request, saving each grant at once while the message
 * shows after a delay. Back or Escape first closes an open message box; otherwise it loads the
 * Title or Market scene depending on where the player came from.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinEventHandler : MonoBehaviour
{
	/// <summary>
	/// The first Awake claims this; any later copy destroys its own game object.
	/// </summary>
	public static FreeCoinEventHandler instance = null;
	public Text txtCoin;
	public GameObject messageBoxOb;
	public GameObject rateBox;
	private int totalCoin;
	public GameObject iapPanel;
	public GameObject[] freeboxs;

	/// <summary>
	/// SecurePlayerPrefs is initialised here so that the total read in Start comes from a ready
	/// store.
	/// </summary>
	void Awake()
	{
		
	    if (instance == null)
	        instance = this;
	    else if (instance != this)
	        Destroy(gameObject);
		//Guaranteed to be on
		if (!SecurePlayerPrefs.isInitialized())
			SecurePlayerPrefs.Init();
	}

	void Start ()
	{
		loadScoreFromRef();
		messageBoxOb.SetActive(true);
		
		updateUI();
		if (Config.isIOS())
			rateBox.SetActive(false);

		//for safe, but normally the ads already initiated
		AdsManager.initAds();

	}
	

	public void hideFreeBox(int freeboxIndex)
	{
		freeboxs[freeboxIndex].SetActive(false);
	}

	public void showFreeBox(int freeboxIndex)
	{
		freeboxs[freeboxIndex].SetActive(true);
	}
	
	public bool isRated()
	{
		return (SecurePlayerPrefs.GetInt("is_rated", 0) == 1);
	}
	
	public void setRated()
	{
		SecurePlayerPrefs.SetInt("is_rated", 1);
	}

	void Update ()
	{
		// Escape is ignored while the scene loader is loading, so back cannot fire during a
		// transition.
		if (Input.GetKeyDown (KeyCode.Escape) && !bl_SceneLoaderUtils.GetLoader.isLoading())  {
			ClickBack();
		}
	}

	public void delayReward200Coins()
	{
		Invoke ("reward200coins", 0.5f);
		SoundManager.getInstance().playCollectDiamond();
	}
	

	public void reward200coins()
	{
		// The stored total is reloaded before adding, so a stale cached value cannot overwrite a
		// newer saved one.
		loadScoreFromRef();
		totalCoin += 200;
		saveTotalCoinToRef();
		MessageBox.instance.showInfoBox(string.Format(Lang.instance.getText("you_got_x_coins"), 200),"OK");
		
		updateUI();
	}

	void updateUI()
	{
		// Digits are grouped in threes with spaces, so 1234567 shows as "1 234 567".
		txtCoin.text = totalCoin.ToString("### ### ###");
		//fix arabic text
		if (Lang.instance.getLangCode() == "ar")
			Lang.instance.fixTextArabic(txtCoin, totalCoin);
	}

	void messageGot500Coins()
	{
		// Rated players get a plain info box; others get a rate-us box with the same coin text and
		// a request to rate.
		if (isRated())
		{
			MessageBox.instance.showInfoBox(string.Format(Lang.instance.getText("you_got_x_coins"), 500),"OK");
		}
		else
		{
			MessageBox.instance.showRateUsBox(string.Format(Lang.instance.getText("you_got_x_coins"), 500)+"\n"+string.Format(Lang.instance.getText("like_us_rate")));
		}
		
		updateUI();
	}

	public void delayThankyou()
	{
		Invoke ("messageThankyou", 1f);
	}

	void messageThankyou()
	{
		MessageBox.instance.showInfoBox(Lang.instance.getText("thanks_for_rating_us"),"OK");
	}

	void messageGot700Coins()
	{
		MessageBox.instance.showInfoBox(string.Format(Lang.instance.getText("you_got_x_coins"), 700),"OK");
		
		updateUI();
	}


	public void saveTotalCoinToRef()
	{
		SecurePlayerPrefs.SetInt("total_coin", totalCoin);
	}
		
	public void loadScoreFromRef()
	{
		
		totalCoin = SecurePlayerPrefs.GetInt("total_coin", 0);
	}

	public void ClickFreeRate()
	{
		ClickRate();
		// The coins are added and saved straight away; the message shown one second later
		// refreshes the label with the new total.
		Invoke ("messageGot500Coins", 1f);

		loadScoreFromRef();
		totalCoin += 500;
		saveTotalCoinToRef();
		

	}

	public void delayReward500Coins()
	{
		Invoke ("messageGot500Coins", 1f);
		
		loadScoreFromRef();
		totalCoin += 500;
		saveTotalCoinToRef();

		SoundManager.getInstance().playCollectDiamond();
	}
	
	
	
	
	public void ClickRate()
	{
		if (Config.isIOS())
			Application.OpenURL(Config.rateiOSURL);
		else if (Config.isAndroid())
			Application.OpenURL(Config.rateAndroidURL);
		else
			Application.OpenURL(Config.rateWebURL);
		
		// Marking the game as rated makes later 500-coin messages skip the rate-us prompt.
		setRated();
		MessageBox.instance.showInfoBox(Lang.instance.getText("thanks_for_rating_us"),"OK");
		updateUI();

		MyFacebookService.instance.logRated();
	
	}
	
	public void showRateUsBox()
	{
		MessageBox.instance.showRateUsBox(Lang.instance.getText("if_like_rate_5_stars"));
	}

	public void ClickBack ()
	{
		//return back to the main title scene or Market page
		if (messageBoxOb.activeSelf)
		{
			MessageBox.instance.ClickOK();	
			SoundManager.getInstance().playEnemyTouch();
		}
		else
		{
			// Only a fromScene equal to Title returns there; any other value goes to Market.
			if (Config.fromScene == Config.SceneName.Title.ToString())
				Config.loadScene(Config.SceneName.Title.ToString());
			else
				Config.loadScene(Config.SceneName.Market.ToString());
		}
		
	}

	public void ClickShowIAPPanel()
	{
		SoundManager.getInstance().playEnemyTouch();
		showIAPPanel();
	}

	public void showIAPPanel()
	{
		iapPanel.SetActive(true);
	}
	
	public void hideIAPPanel()
	{
		iapPanel.SetActive(false);
		// The stored total is reloaded on close so the label shows any change saved while the
		// panel was open.
		loadScoreFromRef();
		updateUI();
	}
}
