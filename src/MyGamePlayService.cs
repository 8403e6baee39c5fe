/*
 * Static leaderboard, achievement and score entry points; every method body is empty, so each call
 * returns at once, ignores its arguments and has no effect.
 */
using Facebook.Unity;
using UnityEngine;

public class MyGamePlayService : MonoBehaviour {
    public MyGamePlayService () {}

    public static void auth() {
		return;
    }

    public static void setDefaultLeaderBoard() {
        
    }

    public static void authAndShowLeaderBoard() {

    }
    public static void authAndShowArchivement() {
    }

    public static void showLeaderBoard() {

    }
    public static void showArchivementUI() {
    }

    public static void reportArchivementWithCheck(string id) {

    }
    public static void reportArchivement(int levelIndex = 0) {
    }

    public static void reportScore(int scoreNum = 0) {

    }
}
