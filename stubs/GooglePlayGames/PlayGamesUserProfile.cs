// Stand-in for the Google Play Games plugin (GooglePlayGames): profiles and scores, plain, called members only.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// A Play Games player's profile.
    /// </summary>
    public class PlayGamesUserProfile : IUserProfile
    {
        /// <summary>Makes the profile of a player (the stand-in has no avatars).</summary>
        protected internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            userName = displayName;
            id = playerId;
        }

        /// <summary>The player's display name.</summary>
        public string userName { get; private set; }

        /// <summary>The player's id.</summary>
        public string id { get; private set; }
    }

    /// <summary>
    /// The signed-in player of a PlayGamesPlatform.
    /// </summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        private readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        /// <summary>True while signed in.</summary>
        public bool authenticated
        {
            get { return platform.IsAuthenticated(); }
        }

        /// <summary>The signed-in player's name, empty when signed out.</summary>
        public string userName
        {
            get { return platform.GetUserDisplayName(); }
        }

        /// <summary>The signed-in player's id, "0" when signed out.</summary>
        public string id
        {
            get { return platform.IsAuthenticated() ? platform.GetUserId() : "0"; }
        }
    }

    /// <summary>
    /// A score on a leaderboard.
    /// </summary>
    public class PlayGamesScore : IScore
    {
        internal PlayGamesScore(string userId, long value, int rank)
        {
            userID = userId;
            this.value = value;
            this.rank = rank;
        }

        /// <summary>The player it belongs to.</summary>
        public string userID { get; private set; }

        /// <summary>The score.</summary>
        public long value { get; private set; }

        /// <summary>The score as text.</summary>
        public string formattedValue
        {
            get { return value.ToString(); }
        }

        /// <summary>Rank on the leaderboard (1 is best, 0 unranked).</summary>
        public int rank { get; private set; }
    }
}
