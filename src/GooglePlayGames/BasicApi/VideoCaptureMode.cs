/*
 * Video capture modes, with Unknown as -1, File as 0 and Stream as 1.
 */
namespace GooglePlayGames.BasicApi
{

    public enum VideoCaptureMode
    {
        Unknown = -1,
        File = 0,
        Stream = 1
    }
}
