// Stand-in for the Simple Android Notifications plugin: keeps a list of scheduled notifications that CancelAll empties.
using System;
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        internal static readonly List<string> scheduled = new List<string>();

        public static void CancelAll()
        {
            Console.WriteLine("[Notify] cancelled " + scheduled.Count + " scheduled notification(s)");
            scheduled.Clear();
        }
    }
}
