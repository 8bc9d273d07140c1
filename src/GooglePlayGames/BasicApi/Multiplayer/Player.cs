namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A player in the context of a real-time or turn-based match.
    /// 
    /// This is exactly equivalent to the type <code>PlayGamesUserProfile</code>, 
    /// see that class for what operations are supported.
    /// 
    /// Note: Instances of this class should not be constructed directly, rather 
    /// they should always be obtained via the Participants associated with a match.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only plugin code can create a Player. All data and behaviour come from the
        /// base profile.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
