// Stand-in for the Unity engine: Social and its default platform, Local, which signs the local user
// in, keeps the best score of each leaderboard and the progress of each achievement, and prints
// them when its UI is asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// These interfaces carry only sign-in and reporting, while Unity's ISocialPlatform also loads
    /// scores and achievements and shows their UI.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        protected readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public bool authenticated { get; private set; }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            this.progress[achievementID] = progress;
            callback(true);
        }

        public void ShowAchievementsUI() => Console.WriteLine("ACHIEVEMENTS " + string.Join(" ", progress.Where(p => p.Value >= 100).Select(p => p.Key)));

        public void ShowLeaderboardUI()
        {
            foreach (var board in scores.Keys)
            {
                ShowLeaderboardUI(board);
            }
        }

        public void ShowLeaderboardUI(string board) => Console.WriteLine("LEADERBOARD " + board + " " + scores.GetValueOrDefault(board));
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>
    /// Local unchanged, so nothing reaches Game Center, unlike Unity's platform on iOS.
    /// </summary>
    public class GameCenterPlatform : Local
    {
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
    }
}
