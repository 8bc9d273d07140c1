using System.Collections.Generic;

namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// A seat on the board as the game logic, dice and actions see it.
    /// </summary>
    public interface IPlayer
    {
        /// <summary>
        /// False for empty seats and for players who have already finished.
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// The seat's position in the board's player array.
        /// </summary>
        int PlayerIndex { get; set; }

        /// <summary>
        /// The name shown for the seat.
        /// </summary>
        string PlayerName { get; set; }

        /// <summary>
        /// Who plays the seat.
        /// </summary>
        PlayerType PlayerType { get; set; }

        /// <summary>
        /// How far ahead the player is, as the dice works it out before a roll.
        /// </summary>
        int GamePositionValue { get; set; }

        /// <summary>
        /// The seat's tokens, by token index.
        /// </summary>
        IToken[] Tokens { get; }

        /// <summary>
        /// Moves a token diceNumber cells; a tokenIndex of -1 lets the seat choose (the computer).
        /// </summary>
        void MoveToken(int diceNumber, int tokenIndex = -1);

        /// <summary>
        /// Makes the given tokens pressable for this roll.
        /// </summary>
        void EnableTokens(IList<int> validTokens, int diceNumber);

        /// <summary>
        /// Makes every token unpressable.
        /// </summary>
        void DisableTokens();

        /// <summary>
        /// Hides the seat's tokens (an empty seat).
        /// </summary>
        void SetObjectsFalse();

        /// <summary>
        /// Shows or hides the seat's dice holder.
        /// </summary>
        void SetDiceParent(bool flag);

        /// <summary>
        /// Turns the name label for a player on the far side of the board.
        /// </summary>
        void FlipName();

        /// <summary>
        /// Sends a captured token back to its pocket.
        /// </summary>
        void Reset(int tokenIndex);

        /// <summary>
        /// Climbs a ladder to the given path index.
        /// </summary>
        void MoveOnLadder(int destinationIndex);

        /// <summary>
        /// Slides down a snake to the given path index.
        /// </summary>
        void MoveOnSnake(int destinationIndex);
    }
}
