// Stands in for the game's server: it answers every stage with the same setup, as JSON of
// SceneSetup's public fields (a survival win with asteroids, free ships, waves, a boss and gifts).
public static class GameServer
{
    public static string getStageSetup(int stage)
    {
        return "{\"backgroundIndex\":1000,"
            + "\"asterdroidStorageIndexs\":[0],\"asterdroidTopTimes\":[4,6],\"asterdroidBottomTimes\":[7,6],"
            + "\"asterdroidBothTimes\":[],\"asterdroidSpeedIncreaseX\":1,"
            + "\"freeshipMaxAmount\":1,\"freeshipLevel\":0,\"freeshipStorageIndexs\":[0],"
            + "\"freeshipStartTime\":10,\"freeshipRepeatRate\":8,"
            + "\"enemyWaveTypeList\":[0,1,2],\"enemyWaveMaxList\":[5,5,5],\"enemyWaveShipIndexs\":[0,0,0],"
            + "\"enemyWaveShipLevel\":0,\"enemyWaveFirstStartTime\":3,\"enemyWaveNextDelayTime\":4,"
            + "\"enemyWaveShowElementDelayTime\":0.4,"
            + "\"bossIndexes\":[0],\"bossShowupDelays\":[30],\"bossLevels\":[0],"
            + "\"giftDelayPowers\":[8],\"giftDelayHealths\":[16],\"giftDelayWeapons\":[12],"
            + "\"winType\":1,\"winSurvivalTime\":60,\"winKillingEnemyNumber\":50,"
            + "\"luckyGiftMaxIndex\":10,\"luckyGiftRepeatRate\":3,\"luckyShipGiftMaxID\":30}";
    }
}
