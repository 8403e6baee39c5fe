/*
 * Two static counters, enemies and boss kills, are read and written straight through
 * SecurePlayerPrefs under fixed keys, defaulting to zero when unset.
 */
using UnityEngine;

public class PlayerStatistic : MonoBehaviour {
	public static int enemyCount {
		get {
			return SecurePlayerPrefs.GetInt ("stats_enemy_count", 0);
		}
		set {
			SecurePlayerPrefs.SetInt ("stats_enemy_count", value);
		}
	}

	public static int killBossCount {
		get {
			return SecurePlayerPrefs.GetInt ("stats_killboss_count", 0);
		}
		set {
			SecurePlayerPrefs.SetInt ("stats_killboss_count", value);
		}
	}
}
