/*
 * Gathers achievement and leaderboard identifier strings as constants, so calling code refers to
 * each by name.
 */
using GooglePlayGames.BasicApi;

public static class GPGSIds
{
    /// <summary>
    /// Five tiger_press achievement ids, numbered 1 to 5.
    /// </summary>
    public const string achievement_tiger_press_1 = "ACHIEVEMENT_ID_TIGER_PRESS_1";
    public const string achievement_tiger_press_2 = "ACHIEVEMENT_ID_TIGER_PRESS_2";
    public const string achievement_tiger_press_3 = "ACHIEVEMENT_ID_TIGER_PRESS_3";
    public const string achievement_tiger_press_4 = "ACHIEVEMENT_ID_TIGER_PRESS_4";
    public const string achievement_tiger_press_5 = "ACHIEVEMENT_ID_TIGER_PRESS_5";
    public const string achievement_the_flicker = "ACHIEVEMENT_ID_THE_FLICKER";
    /// <summary>
    /// The furyman ids appear out of order, with 5 after allstars; as independent constants, their
    /// order has no effect.
    /// </summary>
    public const string achievement_furyman_3 = "ACHIEVEMENT_ID_FURYMAN_3";
    public const string achievement_furyman_4 = "ACHIEVEMENT_ID_FURYMAN_4";
    public const string achievement_furyman_1 = "ACHIEVEMENT_ID_FURYMAN_1";
    public const string achievement_furyman_2 = "ACHIEVEMENT_ID_FURYMAN_2";
    public const string achievement_allstars_1 = "ACHIEVEMENT_ID_ALLSTARS_1";
    public const string achievement_allstars_2 = "ACHIEVEMENT_ID_ALLSTARS_2";
    public const string achievement_furyman_5 = "ACHIEVEMENT_ID_FURYMAN_5";
    public const string achievement_dont_give_up1 = "ACHIEVEMENT_ID_DONT_GIVE_UP1";
    public const string achievement_dont_give_up2 = "ACHIEVEMENT_ID_DONT_GIVE_UP2";
    /// <summary>
    /// Two leaderboard ids, one for total score and one for best score.
    /// </summary>
    public const string leaderboard_total_score = "LEADERBOARD_ID_TOTAL_SCORE";
    public const string leaderboard_best_score = "LEADERBOARD_ID_BEST_SCORE";
}
