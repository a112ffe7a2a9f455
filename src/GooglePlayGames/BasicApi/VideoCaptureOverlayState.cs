/*
 * Video capture overlay states: Unknown is -1, and the rest run from 1 to 4.
 */
namespace GooglePlayGames.BasicApi
{

    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
}
