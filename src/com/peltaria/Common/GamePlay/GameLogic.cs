/*
 * Shared turn state for a board game: the current seat, the last dice value, the last token
 * clicked, and flags that decide whether the turn passes. Its virtual methods give defaults that
 * subclasses override, such as no valid tokens and no action after a move. SwitchTurn reads the
 * dice value and the flags to advance CurrentPlayerTurn around the player array, skipping inactive
 * seats. The type-check helpers read the player at that same index.
 */
namespace Com.Peltaria.Common.GamePlay
{
    public abstract class GameLogic : IGameLogic
    {
        public int CurrentPlayerTurn { get; set; }

        public int CurrentDiceNumber { get; set; }

        public int LastTokenClicked { get; set; }

        public bool IsOnDemandSixNeeded { get; set; }

        public bool IsForcedSwitchTurn { get; set; }

        public bool LudoTokenReachedWinner { get; set; }

        public bool Redo { get; set; }

        public bool WasLastActionCrossed { get; set; }
        protected GameLogic()
        {
        }

        public virtual bool IsTokenMovementPossible(IPlayer player)
        {
            return true;
        }

        public virtual System.Collections.Generic.IList<int> GetValidTokens(IPlayer player)
        {
            return new System.Collections.Generic.List<int>();
        }

        public virtual ITokenMovementOverAction OnTokenMovementOver(IToken token, ICell cell)
        {
            return new TokenMovementOverActionNoAction();
        }

        public virtual IToken GetOpponentToken(IToken token, ICell cell)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The turn passes when it is forced, or when the dice was not 6 and the last action
        /// neither crossed a token nor brought one to the winner. Otherwise the same seat keeps the
        /// turn. At least one seat must be active, or the recursion that skips inactive seats never
        /// stops.
        /// </summary>
        public void SwitchTurn(IPlayer[] players)
        {
            if (IsForcedSwitchTurn)
            {
                // Forced switches advance unconditionally and clear both flags. For example, with
                // 4 seats and turn 3, the turn becomes (3+1)%4 = 0; if seat 0 is inactive, the
                // recursive call moves on to 1.
                CurrentPlayerTurn++;
                CurrentPlayerTurn %= players.Length;
                if (!players[CurrentPlayerTurn].IsActive)
                {
                    SwitchTurn(players);
                }
                WasLastActionCrossed = false;
                LudoTokenReachedWinner = false;
            }
            else if (CurrentDiceNumber != 6 && !WasLastActionCrossed&&!LudoTokenReachedWinner)
            {
                // This is the normal hand-over after a roll other than 6 with no bonus event.
                CurrentPlayerTurn++;
                CurrentPlayerTurn %= players.Length;
                if (!players[CurrentPlayerTurn].IsActive)
                {
                    SwitchTurn(players);
                }
            }
            else if (CurrentDiceNumber == 6 && !players[CurrentPlayerTurn].IsActive)
            {
                // If a 6 was rolled but the current seat is inactive, the dice is set to -1 so the
                // recursive call takes the non-6 branch and moves on.
                CurrentDiceNumber = -1;
                SwitchTurn(players);
            }

            // The crossed and reached-winner flags survive only across a 6; any other dice value
            // clears them here.
            if (CurrentDiceNumber != 6 && WasLastActionCrossed)
            {
                WasLastActionCrossed = false;
            }
            if (CurrentDiceNumber != 6 && LudoTokenReachedWinner)
            {
                LudoTokenReachedWinner = false;
            }
        }

        /// <summary>
        /// Returns true only when every valid token has the same Moves count and that count is not
        /// -1. For example, Moves 5,5 gives true, -1,-1 gives false, and 5,7 gives false.
        /// validTokens needs at least one entry because index 0 is read first.
        /// </summary>
        public bool AreAllTokensOnSameCell(IToken[] tokens, System.Collections.Generic.IList<int> validTokens)
        {
            bool allTokensOnSameCell = true;
            int firstTokenMoves = tokens[validTokens[0]].Moves;

            for (int i = 1; i < validTokens.Count; i++)
            {
                if (tokens[validTokens[i]].Moves != firstTokenMoves)
                {
                    allTokensOnSameCell = false;
                    break;
                }
            }

            if (allTokensOnSameCell && firstTokenMoves == -1)
            {
                allTokensOnSameCell = false;
            }

            return allTokensOnSameCell;
        }

        /// <summary>
        /// Each of these helpers checks the seat at CurrentPlayerTurn, so that index must be valid
        /// for the array.
        /// </summary>
        public bool IsPlayersTurn(Player[] players)
        {
            return players[CurrentPlayerTurn].PlayerType == PlayerType.Player;
        }

        public bool IsComputersTurn(Player[] players)
        {
            return players[CurrentPlayerTurn].PlayerType == PlayerType.Computer;
        }

        public bool IsMultiplayersTurn(Player[] players)
        {
            return players[CurrentPlayerTurn].PlayerType == PlayerType.Multiplayer;
        }
    }
}
