/*
 * Two leaderboard start options: TopScores as 1 and PlayerCentered as 2.
 */
namespace GooglePlayGames.BasicApi
{

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
