using Assets.SimpleAndroidNotifications;

namespace Brilalia
{
    /// <summary>
    /// Local notifications of the device.
    /// </summary>
    public static class RTLocalNotification
    {
        /// <summary>
        /// Cancels every scheduled local notification. (The name's spelling is the callers'.)
        /// </summary>
        public static void CancleAll()
        {
            NotificationManager.CancelAll();
        }
    }
}
