/// <summary>
/// Holds string identifiers for one leaderboard and nine boss-kill achievements, listed out of
/// numeric order. Because each is const, its value is compiled into the calling code, so changing
/// one means rebuilding every assembly that uses it.
/// </summary>
public static class GPGSRobot
{
    public const string achievement_kill_6_bosses = "ACHIEVEMENT_ID_KILL_6_BOSSES";
    public const string achievement_kill_15_bosses = "ACHIEVEMENT_ID_KILL_15_BOSSES";
    public const string leaderboard_iron_leader_board = "LEADERBOARD_ID_IRON_LEADER_BOARD";
    public const string achievement_kill_20_bosses = "ACHIEVEMENT_ID_KILL_20_BOSSES";
    public const string achievement_kill_10_bosses = "ACHIEVEMENT_ID_KILL_10_BOSSES";
    public const string achievement_kill_18_bosses = "ACHIEVEMENT_ID_KILL_18_BOSSES";
    public const string achievement_kill_26_bosses = "ACHIEVEMENT_ID_KILL_26_BOSSES";
    public const string achievement_kill_first_boss = "ACHIEVEMENT_ID_KILL_FIRST_BOSS";
    public const string achievement_kill_3_bosses = "ACHIEVEMENT_ID_KILL_3_BOSSES";
    public const string achievement_kill_23_bosses = "ACHIEVEMENT_ID_KILL_23_BOSSES";
}
