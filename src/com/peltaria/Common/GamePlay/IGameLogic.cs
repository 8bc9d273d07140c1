namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// The turn state that the token movement actions read and set.
    /// </summary>
    public interface IGameLogic
    {
        /// <summary>
        /// Index of the seat whose turn it is.
        /// </summary>
        int CurrentPlayerTurn { get; }

        /// <summary>
        /// Set when the last move captured a token, which earns another roll.
        /// </summary>
        bool WasLastActionCrossed { get; set; }

        /// <summary>
        /// Set when the last move brought a Ludo token home.
        /// </summary>
        bool LudoTokenReachedWinner { get; set; }

        /// <summary>
        /// The token of another player that stands on the cell, or null.
        /// </summary>
        IToken GetOpponentToken(IToken token, ICell cell);
    }
}
