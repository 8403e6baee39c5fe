/*
 * Saves each int with a Base64 HMAC-SHA256 of "key:value" under key + "_hash"; GetInt recomputes
 * it and returns the default for a missing key or a mismatched hash. Init only sets the flag
 * isInitialized reads.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Ints kept in PlayerPrefs with a keyed hash beside each. An absent or altered value reads as the
/// default.
/// </summary>
public static class SecurePlayerPrefs
{
	static bool _initialized;
	static readonly byte[] _secret = Encoding.UTF8.GetBytes("space-shooter-prefs");

	public static void Init()
	{
		_initialized = true;
	}

	public static bool isInitialized()
	{
		return _initialized;
	}

	static string _hash(string key, int value)
	{
		using (HMACSHA256 hmac = new HMACSHA256(_secret))
		{
			return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(key + ":" + value)));
		}
	}

	public static int GetInt(string key, int defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		int value = PlayerPrefs.GetInt(key);
		// Hashing the key too means a value and hash copied from another key also read as the
		// default.
		if (PlayerPrefs.GetString(key + "_hash", "") != _hash(key, value))
			return defaultValue;
		return value;
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(key + "_hash", _hash(key, value));
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
