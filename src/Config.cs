/*
 * Static game settings: the play state read by ships and the boss, camera-sized screen corners for
 * spawning and bounds, and saved counters (coins, gems, experience, plays, stamina, level, flags)
 * kept in SecurePlayerPrefs. Each getter gives a default when its key was never written, and each
 * adder reads the stored value, adds to it and writes it back. Only removeStamina with isSave and
 * refillStamina call Save here; the other setters leave writing to disk to a later Save.
 */
using System;
using UnityEngine;

/// <summary>
/// Game-wide settings and saved values. Every saved value goes through SecurePlayerPrefs.
/// </summary>
public static class Config
{
	public enum SceneName { Title, Market }
	public enum GameState { None, Playing, End }

	public const int maxStageOffline = 20;
	public const int maxTransformSupported = 5;
	public const int maxStamina = 5;

	public static string rateWebURL = "https://www.example.com/spaceshooter";
	public static string rateiOSURL = "https://apps.example.com/spaceshooter";
	public static string rateAndroidURL = "https://play.example.com/spaceshooter";
	public static string facebookPageURL = "https://facebook.example.com/spaceshooter";
	public static string googlePlusURL = "https://plus.example.com/spaceshooter";

	/// <summary>
	/// GameManager sets Playing at start and sets End once; hit handlers return early while the
	/// state is End.
	/// </summary>
	public static GameState gameState = GameState.None;
	public static int currentScene;
	public static string fromScene = "";
	public static bool battleMode;
	public static bool isShouldUpdate;

	// corners of the camera view in world units
	public static Vector3 vTopLeft {
		// These ignore the camera's position, so they match the view's corners while the camera
		// sits centred on the origin.
		get { return new Vector3(-halfWidth(), Camera.main.orthographicSize, 0); }
	}

	public static Vector3 vBottomLeft {
		get { return new Vector3(-halfWidth(), -Camera.main.orthographicSize, 0); }
	}

	public static Vector3 vBottomRight {
		get { return new Vector3(halfWidth(), -Camera.main.orthographicSize, 0); }
	}

	static float halfWidth()
	{
		// Half the view width comes from size and aspect: size 5 on 1920×1080 gives 5 × 1920 /
		// 1080 ≈ 8.89, and multiplying first keeps the division in float.
		return Camera.main.orthographicSize * Screen.width / Screen.height;
	}

	public static bool isPlayingGame()
	{
		return gameState == GameState.Playing;
	}

	public static bool isEndGame()
	{
		return gameState == GameState.End;
	}

	public static int getCurrentTimeStamp()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	public static int lastSharedTimeStamp {
		get { return SecurePlayerPrefs.GetInt("last_shared_timestamp", 0); }
		set { SecurePlayerPrefs.SetInt("last_shared_timestamp", value); }
	}

	public static bool isIOS()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static bool isAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static void loadScene(string sceneName)
	{
		// Recorded before loading, while the active scene is still the one being left.
		fromScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		bl_SceneLoaderUtils.GetLoader.LoadLevel(sceneName);
	}

	public static int maxLevel {
		get { return SecurePlayerPrefs.GetInt("max_level", 0); }
		set { SecurePlayerPrefs.SetInt("max_level", value); }
	}

	public static bool isBattleMode()
	{
		return battleMode;
	}

	public static int getTotalCoin()
	{
		return SecurePlayerPrefs.GetInt("total_coin", 0);
	}

	public static void addCoin(int n)
	{
		SecurePlayerPrefs.SetInt("total_coin", getTotalCoin() + n);
		// Set on every coin change, removeCoin included.
		isShouldUpdate = true;
	}

	public static void removeCoin(int n)
	{
		// The total is not held at zero: removing 30 from 20 stores -10.
		addCoin(-n);
	}

	public static int gemsAmount {
		get { return SecurePlayerPrefs.GetInt("gems_amount", 0); }
		set { SecurePlayerPrefs.SetInt("gems_amount", value); }
	}

	public static void addGems(int n)
	{
		gemsAmount += n;
	}

	public static void addExp(int n)
	{
		SecurePlayerPrefs.SetInt("total_exp", getExp() + n);
	}

	public static int getExp()
	{
		return SecurePlayerPrefs.GetInt("total_exp", 0);
	}

	public static int getNumOfPlay()
	{
		return SecurePlayerPrefs.GetInt("num_of_play", 0);
	}

	public static void addNumOfPlay()
	{
		SecurePlayerPrefs.SetInt("num_of_play", getNumOfPlay() + 1);
	}

	public static bool getRatedForGift()
	{
		return SecurePlayerPrefs.GetInt("is_rated", 0) == 1;
	}

	public static void setRateGiftAvailable(bool isAvailable)
	{
		SecurePlayerPrefs.SetInt("rate_gift_available", isAvailable ? 1 : 0);
	}

	public static int getStamina()
	{
		// A store that never saved stamina reads as full, at maxStamina = 5.
		return SecurePlayerPrefs.GetInt("stamina", maxStamina);
	}

	public static void removeStamina(int n, bool isSave)
	{
		// No floor here either; pass isSave false to leave the write to a later Save.
		SecurePlayerPrefs.SetInt("stamina", getStamina() - n);
		if (isSave)
			SecurePlayerPrefs.Save();
	}

	public static void refillStamina()
	{
		SecurePlayerPrefs.SetInt("stamina", maxStamina);
		SecurePlayerPrefs.Save();
	}

	public static void setNoAds()
	{
		SecurePlayerPrefs.SetInt("no_ads", 1);
	}

	public static bool isNoAds()
	{
		return SecurePlayerPrefs.GetInt("no_ads", 0) == 1;
	}

	public static bool isConnectedInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
