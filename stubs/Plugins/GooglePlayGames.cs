// Stand-in for the Google Play Games plugin: its platform signs in a local player, keeps reported scores and achievements in memory and prints them when its boards are shown; plus bare declarations of the plugin types that src/'s fragments name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;

        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private readonly List<string> unlockedAchievements = new List<string>();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Console.WriteLine("[GPGS] activated");
            return Instance;
        }

        internal static void Reset()
        {
            instance = null;
        }

        public ILocalUser localUser { get { return this; } }

        /// <summary>
        /// Sign-in always succeeds at once here. The real plugin answers later and can fail or ask
        /// the user.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("[GPGS] signed in as LocalPlayer");
            if (callback != null)
                callback(true);
        }

        /// <summary>
        /// Score and progress reports also succeed at once here. The real plugin answers later and
        /// can report failure.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best)
                bestScores[board] = score;
            Console.WriteLine("[GPGS] score " + score + " -> " + board);
            if (callback != null)
                callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100.0 && !unlockedAchievements.Contains(achievementID))
                unlockedAchievements.Add(achievementID);
            Console.WriteLine("[GPGS] achievement " + achievementID + " " + progress + "%");
            if (callback != null)
                callback(true);
        }

        public void ShowLeaderboardUI()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, long> kv in bestScores)
                lines.Add(kv.Key + " " + kv.Value);
            Console.WriteLine("[GPGS] leaderboards: " + (lines.Count == 0 ? "(no scores)" : string.Join(", ", lines)));
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[GPGS] achievements unlocked: " + (unlockedAchievements.Count == 0 ? "(none)" : string.Join(", ", unlockedAchievements)));
        }

        public void SetGravityForPopups(Enum gravity)
        {
            Console.WriteLine("[GPGS] popups at " + gravity);
        }
    }
}

namespace GooglePlayGames
{
    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public enum ResponseStatus
    {
    }

    public class PlayerStats
    {
    }

    public class PlayGamesClientConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Quests
{
    public interface IQuest
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}
