// Stand-in for the Unity engine: the social platform API (UnityEngine.Social, UnityEngine.SocialPlatforms).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        internal static void ResetStandIn() { Active = new LocalPlatform(); }

        // The default platform: nobody can sign in; other calls only print.
        private class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }

            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("[Social] sign-in refused (local platform)");
                if (callback != null) callback(false);
            }

            /// <summary>
            /// ReportScore and ReportProgress never call their callbacks here, so a caller waiting
            /// on one never hears back; Unity's platforms call it with the outcome.
            /// </summary>
            public void ReportScore(long score, string board, Action<bool> callback) { Console.WriteLine("[Social] ReportScore " + score + " to " + board + ": not signed in"); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Console.WriteLine("[Social] ReportProgress " + achievementID + " " + progress + ": not signed in"); }
            public void ShowAchievementsUI() { Console.WriteLine("[Social] ShowAchievementsUI: not signed in"); }
            public void ShowLeaderboardUI() { Console.WriteLine("[Social] ShowLeaderboardUI: not signed in"); }
        }
    }
}
