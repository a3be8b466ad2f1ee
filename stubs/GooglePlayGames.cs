// Stand-in for the Google Play Games plugin: a sign-in service isn't rebuilt here. Activate makes
// it Social.Active; its local user signs in as a stand-in player (unless DeclineSignIn is set,
// as a player who cancels the sign-in); achievements, scores and the one saved game are kept in
// memory, and the Play Games screens and saved-game writes and reads are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool SavedGamesEnabled { get; private set; }

        public class Builder
        {
            bool _SavedGames;
            public Builder EnableSavedGames() { _SavedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { SavedGamesEnabled = _SavedGames }; }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return authenticated ? "Stand-in Player" : ""; } }
            public Texture2D image { get; } = new Texture2D();

            /// <summary>
            /// Answers at once, before returning, and shows no sign-in screen; the plugin calls
            /// back only once the sign-in it starts has ended, and then gives the player's own name
            /// instead of a fixed one.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = !DeclineSignIn;
                callback(authenticated);
            }
        }

        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
        }

        class SavedGameClient : ISavedGameClient
        {
            readonly PlayGamesPlatform _Platform;
            public SavedGameClient(PlayGamesPlatform platform) { _Platform = platform; }

            SavedGameRequestStatus Status { get { return _Platform._User.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError; } }

            /// <summary>
            /// Source and strategy are ignored: one copy is kept per file name, so no conflict ever
            /// arises, and the callback runs before this call returns instead of after a network
            /// round trip.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                callback(Status, new Metadata { Filename = filename });
            }

            /// <summary>
            /// The metadata update is ignored here; only the bytes are kept, as a copy.
            /// </summary>
            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                if (Status == SavedGameRequestStatus.Success)
                {
                    _Platform.SavedGames[metadata.Filename] = (byte[])updatedBinaryData.Clone();
                    Console.WriteLine("[Play Games] saved game " + metadata.Filename + " written, " + updatedBinaryData.Length + " bytes");
                }
                callback(Status, metadata);
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                _Platform.SavedGames.TryGetValue(metadata.Filename, out byte[] data);
                if (Status == SavedGameRequestStatus.Success) Console.WriteLine("[Play Games] saved game " + metadata.Filename + " read, " + (data?.Length ?? 0) + " bytes");
                completedCallback(Status, data ?? new byte[0]);
            }
        }

        static PlayGamesPlatform _Instance;
        readonly LocalUser _User = new LocalUser();

        /// <summary>Set by a test or the host: the player cancels the sign-in.</summary>
        public static bool DeclineSignIn;
        public PlayGamesClientConfiguration Configuration { get; private set; }
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, byte[]> SavedGames = new Dictionary<string, byte[]>();

        public PlayGamesPlatform() { SavedGame = new SavedGameClient(this); }

        public static PlayGamesPlatform Instance { get { return _Instance ?? (_Instance = new PlayGamesPlatform()); } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.Configuration = configuration; }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>Forgets the player, the achievements, scores and saved game.</summary>
        public static void Reset()
        {
            _Instance = null;
            DeclineSignIn = false;
        }

        public ILocalUser localUser { get { return _User; } }
        public ISavedGameClient SavedGame { get; }

        public void SignOut() { _User.authenticated = false; }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[Play Games] achievements: " + Describe(Achievements.Select(a => a.Key + " " + a.Value + "%").Concat(AchievementSteps.Select(a => a.Key + " " + a.Value + " steps"))));
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[Play Games] leaderboards: " + Describe(Scores.Select(s => s.Key + " " + s.Value)));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Scores.TryGetValue(leaderboardId, out long score);
            Console.WriteLine("[Play Games] leaderboard " + leaderboardId + ": " + score);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_User.authenticated) Achievements[achievementID] = Math.Max(progress, Achievements.TryGetValue(achievementID, out double p) ? p : 0);
            callback(_User.authenticated);
        }

        /// <summary>
        /// Steps add up with no cap, whereas the service stops counting at the achievement's total.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (_User.authenticated) AchievementSteps[achievementID] = (AchievementSteps.TryGetValue(achievementID, out int s) ? s : 0) + steps;
            callback(_User.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (_User.authenticated) Scores[board] = Math.Max(score, Scores.TryGetValue(board, out long s) ? s : 0);
            callback(_User.authenticated);
        }

        static string Describe(IEnumerable<string> items)
        {
            string text = string.Join(", ", items);
            return text.Length == 0 ? "none yet" : text;
        }
    }
}
