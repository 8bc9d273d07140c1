// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): a sign-in service, plain,
// called members only. The player is the environment variable GPG_USER (default: the OS user name);
// reported scores, the players seen and unlocked achievements are kept in the JSON file named by
// GPG_STORE (default "gpgstore.json" in the current directory), so several runs share one leaderboard.
// The Play Games screens are printed with Debug.Log. All players count as public (no circles). Signing in
// needs the network: while the device is offline (NAZARA_OFFLINE=1, the flag the Nazara stand-in's
// isOnline reads) it fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames.BasicApi;
using Logger = GooglePlayGames.OurUtils.Logger;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// The Play Games social platform: sign-in, leaderboards and achievements.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private static readonly object storeLock = new object();
        private readonly PlayGamesLocalUser user;
        private string userId;

        private PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser(this);
        }

        /// <summary>Whether the plugin prints its debug lines.</summary>
        public static bool DebugLogEnabled
        {
            get { return Logger.DebugLogEnabled; }
            set { Logger.DebugLogEnabled = value; }
        }

        /// <summary>The platform, made on first use.</summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>The signed-in player.</summary>
        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>Makes Play Games the active Social platform.</summary>
        public static PlayGamesPlatform Activate()
        {
            Logger.d("Activating PlayGamesPlatform.");
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Signs the local player (GPG_USER, else the OS user name) in and calls back true; calls back
        /// false while offline. There is no prompt, so silent changes nothing.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            if (userId == null)
            {
                if (Environment.GetEnvironmentVariable("NAZARA_OFFLINE") == "1")
                {
                    Debug.Log("Play Games: sign-in failed, no network");
                    callback(false);
                    return;
                }
                string name = Environment.GetEnvironmentVariable("GPG_USER");
                string id = string.IsNullOrEmpty(name) ? Environment.UserName : name;
                Change(store => store.Users[id] = id);
                userId = id;
                Debug.Log("Play Games: signed in as " + id);
            }
            callback(true);
        }

        /// <summary>True while a player is signed in.</summary>
        public bool IsAuthenticated()
        {
            return userId != null;
        }

        /// <summary>The signed-in player's id (null when signed out).</summary>
        public string GetUserId()
        {
            return userId;
        }

        /// <summary>The signed-in player's name (empty when signed out).</summary>
        public string GetUserDisplayName()
        {
            return userId ?? string.Empty;
        }

        /// <summary>Signs the player out.</summary>
        public void SignOut()
        {
            Debug.Log("Play Games: signed out " + userId);
            userId = null;
        }

        /// <summary>Records the signed-in player's score on the leaderboard; false when signed out.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (userId == null)
            {
                callback(false);
                return;
            }
            string id = userId;
            Change(store =>
            {
                if (!store.Scores.ContainsKey(board))
                {
                    store.Scores[board] = new Dictionary<string, List<ScoreEntry>>();
                }
                if (!store.Scores[board].ContainsKey(id))
                {
                    store.Scores[board][id] = new List<ScoreEntry>();
                }
                store.Scores[board][id].Add(new ScoreEntry { Value = score, Time = DateTime.UtcNow });
            });
            callback(true);
        }

        /// <summary>
        /// Records progress on an achievement; 100 or more unlocks it (kept and printed). False when
        /// signed out.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (userId == null)
            {
                callback(false);
                return;
            }
            if (progress >= 100.0)
            {
                string id = userId;
                bool added = false;
                Change(store =>
                {
                    if (!store.Achievements.ContainsKey(id))
                    {
                        store.Achievements[id] = new List<string>();
                    }
                    if (!store.Achievements[id].Contains(achievementID))
                    {
                        store.Achievements[id].Add(achievementID);
                        added = true;
                    }
                });
                if (added)
                {
                    Debug.Log("Play Games: achievement unlocked " + achievementID + " by " + id);
                }
            }
            callback(true);
        }

        /// <summary>Shows (prints) the leaderboard, or every leaderboard when the id is null.</summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Store store = Read();
            IEnumerable<string> boards = leaderboardId == null ? store.Scores.Keys : new[] { leaderboardId };
            foreach (string board in boards)
            {
                Debug.Log("Play Games leaderboard " + board + ":");
                foreach (PlayGamesScore s in Rank(store, board, LeaderboardTimeSpan.AllTime))
                {
                    Debug.Log("  " + s.rank + ". " + s.userID + " " + s.formattedValue);
                }
            }
        }

        /// <summary>Shows (prints) the signed-in player's unlocked achievements.</summary>
        public void ShowAchievementsUI()
        {
            List<string> unlocked;
            Read().Achievements.TryGetValue(userId ?? string.Empty, out unlocked);
            Debug.Log("Play Games achievements of " + userId + ": " + string.Join(", ", unlocked ?? new List<string>()));
        }

        /// <summary>
        /// Loads a page of rowCount scores (best first) from the top or around the signed-in player, with
        /// the player's own score. Each player counts with the best score reported in the time span.
        /// </summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            List<PlayGamesScore> ranked = Rank(Read(), leaderboardId, timeSpan);
            int me = ranked.FindIndex(s => s.userID == userId);
            int first = start == LeaderboardStart.PlayerCentered && me >= 0 ? Math.Max(0, Math.Min(me - rowCount / 2, ranked.Count - rowCount)) : 0;
            callback(new LeaderboardScoreData
            {
                Scores = ranked.Skip(first).Take(rowCount).ToArray<IScore>(),
                PlayerScore = me >= 0 ? ranked[me] : new PlayGamesScore(userId, 0, 0)
            });
        }

        /// <summary>Loads the profiles of the players with these ids who have signed in here, in order.</summary>
        public void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
        {
            Store store = Read();
            callback(userIds.Where(store.Users.ContainsKey).Select(id => (IUserProfile)new PlayGamesUserProfile(store.Users[id], id, string.Empty)).ToArray());
        }

        /// <summary>Each player's best score on the board in the time span, best first, ranked from 1.</summary>
        private static List<PlayGamesScore> Rank(Store store, string board, LeaderboardTimeSpan timeSpan)
        {
            DateTime since = timeSpan == LeaderboardTimeSpan.Daily ? DateTime.UtcNow.AddDays(-1)
                : timeSpan == LeaderboardTimeSpan.Weekly ? DateTime.UtcNow.AddDays(-7) : DateTime.MinValue;
            Dictionary<string, List<ScoreEntry>> byUser;
            if (board == null || !store.Scores.TryGetValue(board, out byUser))
            {
                return new List<PlayGamesScore>();
            }
            return byUser
                .Select(u => new { Id = u.Key, Best = u.Value.Where(e => e.Time >= since).Select(e => (long?)e.Value).Max() })
                .Where(u => u.Best.HasValue)
                .OrderByDescending(u => u.Best.Value).ThenBy(u => u.Id, StringComparer.Ordinal)
                .Select((u, i) => new PlayGamesScore(u.Id, u.Best.Value, i + 1))
                .ToList();
        }

        private static string StorePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GPG_STORE");
                return string.IsNullOrEmpty(path) ? "gpgstore.json" : path;
            }
        }

        private static Store Read()
        {
            lock (storeLock)
            {
                return File.Exists(StorePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(StorePath)) : new Store();
            }
        }

        /// <summary>Reads the store, applies the change and writes it back.</summary>
        private static void Change(Action<Store> change)
        {
            lock (storeLock)
            {
                Store store = Read();
                change(store);
                File.WriteAllText(StorePath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        /// <summary>The kept data: player names by id, scores by leaderboard and player, achievements by player.</summary>
        private sealed class Store
        {
            public Dictionary<string, string> Users { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, Dictionary<string, List<ScoreEntry>>> Scores { get; set; } = new Dictionary<string, Dictionary<string, List<ScoreEntry>>>();
            public Dictionary<string, List<string>> Achievements { get; set; } = new Dictionary<string, List<string>>();
        }

        /// <summary>One reported score and when it was reported.</summary>
        private sealed class ScoreEntry
        {
            public long Value { get; set; }
            public DateTime Time { get; set; }
        }
    }
}
