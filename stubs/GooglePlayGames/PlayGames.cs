// Stand-in for the Google Play Games sign-in service and its plugin: sign-in answers with the
// stand-in's player; scores, achievement progress and the boards shown are kept for the signed-in
// player; saved games are kept per player in memory, and open only for a signed-in player.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        /// <summary>The stand-in's player, who signs in.</summary>
        public static string playerId = "g0001", playerName = "Pilot";

        public static PlayGamesPlatform Instance { get; private set; }

        bool signedIn;
        public Dictionary<string, long> scores = new Dictionary<string, long>();
        public Dictionary<string, double> progress = new Dictionary<string, double>();
        public List<string> shown = new List<string>();

        /// <summary>
        /// The configuration is ignored, so saved games open even without EnableSavedGames, which
        /// the real plugin requires before its saved-game client can be used.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }

        /// <summary>
        /// Sign-in always succeeds at once and calls back true, whereas the real service can fail
        /// or be cancelled and answers later.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("Play Games: signed in as " + playerId + " \"" + playerName + "\"");
            callback(true);
        }

        public string GetUserId() { return playerId; }
        public string GetUserDisplayName() { return playerName; }

        public ISavedGameClient SavedGame { get { return new SavedGameClient(signedIn ? playerId : null); } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn) scores[board] = score;
            callback(signedIn);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            if (signedIn) progress[achievementID] = value;
            callback(signedIn);
        }

        /// <summary>
        /// No interface is drawn: only "achievements" is recorded in shown, and only while signed
        /// in.
        /// </summary>
        public void ShowAchievementsUI() { if (signedIn) shown.Add("achievements"); }

        public void ShowLeaderboardUI(string board) { if (signedIn) shown.Add(board); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool savedGames, deprecatedCloudSave;

        public class Builder
        {
            readonly PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();

            public Builder EnableDeprecatedCloudSave() { configuration.deprecatedCloudSave = true; return this; }
            public Builder EnableSavedGames() { configuration.savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return configuration; }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

    public enum SavedGameRequestStatus { Success, InternalError }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    public class SavedGameMetadataUpdate
    {
        public string description;
        public byte[] coverImage;

        public class Builder
        {
            readonly SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();

            public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
            public Builder WithUpdatedPngCoverImage(byte[] image) { update.coverImage = image; return this; }
            public SavedGameMetadataUpdate Build() { return update; }
        }
    }

    class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public string Description { get; set; }
    }

    class SavedGameClient : ISavedGameClient
    {
        /// <summary>Each player's saved games: file name to data.</summary>
        static Dictionary<string, Dictionary<string, byte[]>> games = new Dictionary<string, Dictionary<string, byte[]>>();
        /// <summary>Null when no player is signed in.</summary>
        readonly Dictionary<string, byte[]> mine;

        public SavedGameClient(string player)
        {
            if (player == null) return;
            if (!games.ContainsKey(player)) games[player] = new Dictionary<string, byte[]>();
            mine = games[player];
        }

        /// <summary>
        /// The data source and conflict strategy are ignored, since there is only one in-memory
        /// copy of each game.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (mine == null)
                callback(SavedGameRequestStatus.InternalError, null);
            else
                callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = filename });
        }

        /// <summary>
        /// The cover image is dropped, so the returned metadata carries only the file name and
        /// description.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            mine[metadata.Filename] = (byte[])updatedBinaryData.Clone();
            callback(SavedGameRequestStatus.Success, new SavedGameMetadata { Filename = metadata.Filename, Description = updateForMetadata.description });
        }

        /// <summary>A game never written fails to read.</summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            byte[] data;
            if (mine.TryGetValue(metadata.Filename, out data))
                completedCallback(SavedGameRequestStatus.Success, (byte[])data.Clone());
            else
                completedCallback(SavedGameRequestStatus.InternalError, null);
        }
    }
}
