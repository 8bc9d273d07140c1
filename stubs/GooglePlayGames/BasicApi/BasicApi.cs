// Stand-in for the Google Play Games plugin (GooglePlayGames.BasicApi): plain, called members only.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    /// <summary>Where a score page starts.</summary>
    public enum LeaderboardStart
    {
        /// <summary>From the best score down.</summary>
        TopScores = 1,
        /// <summary>Around the signed-in player's score.</summary>
        PlayerCentered = 2
    }

    /// <summary>Which players a leaderboard lists.</summary>
    public enum LeaderboardCollection
    {
        /// <summary>Everybody.</summary>
        Public = 1,
        /// <summary>The player's circles.</summary>
        Social = 2
    }

    /// <summary>Which scores count: those of today, this week or all time.</summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>Scores of the last day.</summary>
        Daily = 1,
        /// <summary>Scores of the last week.</summary>
        Weekly = 2,
        /// <summary>All scores.</summary>
        AllTime = 3
    }

    /// <summary>
    /// A page of leaderboard scores and the signed-in player's own score.
    /// </summary>
    public class LeaderboardScoreData
    {
        /// <summary>The scores, best first.</summary>
        public IScore[] Scores { get; internal set; }

        /// <summary>The signed-in player's score (value 0, rank 0 when the player has none).</summary>
        public IScore PlayerScore { get; internal set; }
    }

    /// <summary>
    /// The platform client behind PlayGamesPlatform.
    /// </summary>
    public interface IPlayGamesClient
    {
    }

    /// <summary>
    /// The client used where Play Games is not available (the editor): it does nothing.
    /// </summary>
    public class DummyClient : IPlayGamesClient
    {
    }

    /// <summary>
    /// Settings for the platform client.
    /// </summary>
    public struct PlayGamesClientConfiguration
    {
    }
}
