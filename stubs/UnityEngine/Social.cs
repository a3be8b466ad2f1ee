// Stand-in for Unity's Social API. Until a platform is activated (Play Games' Activate), the
// local user's sign-in answers false and nothing is reported.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        Texture2D image { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        class NoUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string userName { get { return ""; } }
            public Texture2D image { get { return null; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
        }

        /// <summary>
        /// With no platform activated, sign-in and every report answer false, unlike Unity, whose
        /// default local platform signs the user in and keeps reports.
        /// </summary>
        class NoPlatform : ISocialPlatform
        {
            public ILocalUser localUser { get; } = new NoUser();
            public void ShowAchievementsUI() { }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
        }

        static ISocialPlatform _Active;

        public static ISocialPlatform Active
        {
            get { return _Active ?? (_Active = new NoPlatform()); }
            set { _Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}
