using System.Collections.Generic;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Snake.GamePlay
{
    /// <summary>
    /// Game logic for Snakes and Ladders: each seat has one token on a 100-cell path, a roll that
    /// would go past cell 100 is not played, and the cell reached decides what happens next.
    /// </summary>
    /// <seealso cref="Com.Peltaria.Common.GamePlay.GameLogic" />
    public class SnakeGameLogic : GameLogic
    {
        /// <summary>
        /// Path index of cell 100.
        /// </summary>
        private const int LAST_CELL_INDEX = 99;

        /// <summary>
        /// Starts with seat 0 to play.
        /// </summary>
        public SnakeGameLogic()
        {
        }

        /// <summary>
        /// The token (still at -1 before its first move) may move only if it stays on the board.
        /// Example: on cell 97 (index 96) a 3 reaches 100 and is played, a 4 is not.
        /// </summary>
        public override bool IsTokenMovementPossible(IPlayer player)
        {
            IToken token = player.Tokens[0];
            bool isTokenMovementPossible = token.Moves + CurrentDiceNumber <= LAST_CELL_INDEX;
            Debug.Log("Snake IsTokenMovementPossible : " + token.Moves + " + " + CurrentDiceNumber + " = " + isTokenMovementPossible);
            return isTokenMovementPossible;
        }

        /// <summary>
        /// The only token, token 0, when the roll can be played; none otherwise.
        /// </summary>
        public override IList<int> GetValidTokens(IPlayer player)
        {
            List<int> validTokens = new List<int>();
            if (IsTokenMovementPossible(player))
            {
                validTokens.Add(0);
            }
            return validTokens;
        }

        /// <summary>
        /// The foot of a ladder climbs it, the head of a snake slides down it, cell 100 wins and
        /// any other cell does nothing.
        /// </summary>
        public override ITokenMovementOverAction OnTokenMovementOver(IToken token, ICell cell)
        {
            ITokenMovementOverAction action;
            switch (cell.CellType)
            {
                case CellType.Ladder:
                    action = new TokenMovementOverActionLadderEncountered();
                    break;
                case CellType.Snake:
                    action = new TokenMovementOverActionSnakeEncountered();
                    break;
                case CellType.Winner:
                    action = new TokenMovementOverActionPlayerWon();
                    break;
                default:
                    action = new TokenMovementOverActionNoAction();
                    break;
            }
            Debug.Log("Snake OnTokenMovementOver : " + cell.CellType + " gives " + action.GetType().Name);
            return action;
        }
    }
}
