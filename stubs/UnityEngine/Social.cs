// Stand-in for the Unity engine (UnityEngine.Social and UnityEngine.SocialPlatforms): called members only.
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>A player's public profile.</summary>
    public interface IUserProfile
    {
        /// <summary>Display name.</summary>
        string userName { get; }

        /// <summary>Player id.</summary>
        string id { get; }
    }

    /// <summary>The signed-in player.</summary>
    public interface ILocalUser : IUserProfile
    {
        /// <summary>True once signed in.</summary>
        bool authenticated { get; }
    }

    /// <summary>A leaderboard score.</summary>
    public interface IScore
    {
        /// <summary>The player it belongs to.</summary>
        string userID { get; }

        /// <summary>The score.</summary>
        long value { get; }

        /// <summary>The score as shown.</summary>
        string formattedValue { get; }

        /// <summary>Rank on the leaderboard.</summary>
        int rank { get; }
    }

    /// <summary>A social platform (Game Center, Google Play Games...).</summary>
    public interface ISocialPlatform
    {
        /// <summary>The signed-in player.</summary>
        ILocalUser localUser { get; }
    }

    /// <summary>The platform active until another is set: nobody is signed in.</summary>
    internal sealed class LocalPlatform : ISocialPlatform, ILocalUser
    {
        /// <summary>The local user.</summary>
        public ILocalUser localUser
        {
            get { return this; }
        }

        /// <summary>Never signed in.</summary>
        public bool authenticated
        {
            get { return false; }
        }

        /// <summary>Empty.</summary>
        public string userName
        {
            get { return ""; }
        }

        /// <summary>"0".</summary>
        public string id
        {
            get { return "0"; }
        }
    }
}

namespace UnityEngine
{
    /// <summary>Front of the active social platform (PlayGamesPlatform.Activate sets Active).</summary>
    public static class Social
    {
        /// <summary>The active platform.</summary>
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();

        /// <summary>The active platform's signed-in player.</summary>
        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }
    }
}
