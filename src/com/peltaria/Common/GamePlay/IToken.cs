namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// A token as the game logic and the computer see it.
    /// </summary>
    public interface IToken
    {
        /// <summary>
        /// Cells moved along the path: -1 in the pocket.
        /// </summary>
        int Moves { get; }

        /// <summary>
        /// The token's colour.
        /// </summary>
        TokenType TokenType { get; }

        /// <summary>
        /// The token's index among its player's tokens.
        /// </summary>
        int TokenIndex { get; }

        /// <summary>
        /// The index of the seat the token belongs to.
        /// </summary>
        int PlayerIndex { get; }

        /// <summary>
        /// True once the token has left the pocket.
        /// </summary>
        bool IsOutOfPocket { get; }

        /// <summary>
        /// True once the token is home.
        /// </summary>
        bool IsReachedEnd { get; }

        /// <summary>
        /// The computer's score for moving this token.
        /// </summary>
        int SafetyValue { get; set; }

        /// <summary>
        /// Set by the computer: an opponent could capture the token.
        /// </summary>
        bool IsInDanger { get; set; }

        /// <summary>
        /// Set by the computer: this roll brings the token home.
        /// </summary>
        bool WillReachWinner { get; set; }

        /// <summary>
        /// Set by the computer: the move puts an opponent token in reach.
        /// </summary>
        bool WillPutSomeoneInDanger { get; set; }
    }
}
