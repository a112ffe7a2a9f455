using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;

namespace Brilalia
{
    /// <summary>
    /// Persistent Play Games singleton: signs in at start, reports the best and total scores and
    /// unlocks the achievements whose counters reached their steps. Nothing is reported while
    /// signed out.
    /// </summary>
    public class RTGameCenter : MonoBehaviour
    {
        public static RTGameCenter instance = null;

        public bool bLogin;

        // Achievements already unlocked in this session, so each is reported once.
        private HashSet<string> unlockedAchievements = new HashSet<string>();

        private void Awake()
        {
            if (instance == null) instance = this;
            else if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);

            // Signed in here, not in Start, so the first scene's score reports find it signed in.
            bLogin = false;
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate(success => bLogin = success);
        }

        public void checkLeaderBoardBestScore(int score)
        {
            if (!bLogin)
                return;

            Social.ReportScore(score, GPGSIds.leaderboard_best_score, success => { });
        }

        public void checkleaderBoardTotalScore()
        {
            if (!bLogin)
                return;

            Social.ReportScore(DataManager.instance.totalScore, GPGSIds.leaderboard_total_score, success => { });
        }

        public void checkAchievement()
        {
            if (!bLogin)
                return;

            ArchivementData data = DataManager.instance.archivementData;

            UnlockAt(data.KoCounter, 1, GPGSIds.achievement_furyman_1);
            UnlockAt(data.KoCounter, 10, GPGSIds.achievement_furyman_2);
            UnlockAt(data.KoCounter, 50, GPGSIds.achievement_furyman_3);
            UnlockAt(data.KoCounter, 100, GPGSIds.achievement_furyman_4);
            UnlockAt(data.KoCounter, 500, GPGSIds.achievement_furyman_5);

            UnlockAt(data.gameoverCounter, 10, GPGSIds.achievement_dont_give_up1);
            UnlockAt(data.gameoverCounter, 100, GPGSIds.achievement_dont_give_up2);

            UnlockAt(data.UnlockCharacterCounter, 15, GPGSIds.achievement_allstars_1);
            UnlockAt(data.UnlockCharacterCounter, 30, GPGSIds.achievement_allstars_2);
        }

        private void UnlockAt(int counter, int step, string achievementId)
        {
            if (counter < step || unlockedAchievements.Contains(achievementId))
                return;

            Social.ReportProgress(achievementId, 100.0, success =>
            {
                if (success)
                    unlockedAchievements.Add(achievementId);
            });
        }

        public void ShowLeaderboard()
        {
            if (bLogin)
                Social.ShowLeaderboardUI();
        }

        public void ShowAchievement()
        {
            if (bLogin)
                Social.ShowAchievementsUI();
        }
    }
}
