/*
 * Event visibility states with explicit values: Hidden as 1 and Revealed as 2.
 */
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }
}
