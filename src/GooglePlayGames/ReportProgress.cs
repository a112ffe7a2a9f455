/*
 * Delegate type for reporting progress on an id, with a bool callback.
 */
namespace GooglePlayGames
{
    delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
