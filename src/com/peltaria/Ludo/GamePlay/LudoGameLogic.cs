/*
 * Applies Ludo rules on top of the shared game logic: what follows when a token stops on a cell,
 * which opponent a cell holds, and which tokens may move for the current dice number. Off a six
 * only tokens already out of pocket can move; on a six any token passing the position check can,
 * so only a six brings tokens into play. Star and Start landings also play a sound effect.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using System.Collections.Generic;
using UnityEngine;
namespace Com.Peltaria.Ludo.GamePlay
{
    /// <summary>
    /// Game Logic for Ludo
    /// </summary>
    /// <seealso cref="Com.Peltaria.Common.GamePlay.GameLogic" />
    public class LudoGameLogic : GameLogic
    {

        /// <summary>
        /// Defaults to no action. On Normal and Turn cells a capture needs exactly two tokens, one
        /// differing in type from the moving token; one token or three or more give no action. On
        /// the Winner cell four tokens mean the player won, fewer mean one more token arrived. The
        /// sound check runs whatever action was chosen.
        /// </summary>
        public override ITokenMovementOverAction OnTokenMovementOver(IToken token, ICell cell)
        {
            ITokenMovementOverAction action = new TokenMovementOverActionNoAction();
            if (cell.CellType == CellType.Normal || cell.CellType == CellType.Turn)
            {
                if (cell.ListOfTokens.Count > 2)
                {
                    action = new TokenMovementOverActionNoAction();
                }
                else if (cell.ListOfTokens.Count == 2)
                {
                    for (int i = 0; i < cell.ListOfTokens.Count; i++)
                    {
                        if (cell.ListOfTokens[i].TokenType != token.TokenType)
                        {
                            action = new TokenMovementOverActionLudoCrossed();
                            break;
                        }
                    }
                }
            }
            else if (cell.CellType == CellType.Winner)
            {
                if (cell.ListOfTokens.Count == 4)
                {
                    action = new TokenMovementOverActionPlayerWon();
                }
                else if (cell.ListOfTokens.Count < 4)
                {
                    action = new TokenMovementOverActionLudoTokenReachedWinnerCell();
                }
            }

            if (cell.CellType == CellType.Star || cell.CellType == CellType.Start)
            {
                Debug.Log("On Star Special Sound");
                Audio.instance.PlayEffect(7);
            }
            return action;
        }

        /// <summary>
        /// The loop does not stop early, so the last differing token in the list is returned, or
        /// null when none differs or the cell is empty.
        /// </summary>
        public override IToken GetOpponentToken(IToken token, ICell cell)
        {
            IToken opponentToken = null;
            for (int i = 0; i < cell.ListOfTokens.Count; i++)
            {
                if (token.TokenType != cell.ListOfTokens[i].TokenType)
                {
                    opponentToken = cell.ListOfTokens[i];
                }
            }
            return opponentToken;
        }

        /// <summary>
        /// Returns positions in player.Tokens, not TokenIndex values; the rules match
        /// IsTokenMovementPossible, so a true result there means this list is not empty.
        /// </summary>
        public override IList<int> GetValidTokens(IPlayer player)
        {
            List<int> validTokens = new List<int>();

            IToken[] tokens = player.Tokens;

            if (CurrentDiceNumber != 6)
            {
                // move forward
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (tokens[i].IsOutOfPocket && Utility.IsTokenPositionValid(tokens[i], CurrentDiceNumber))
                    {
                        validTokens.Add(i);
                    }
                }
            }
            else
            {
                // send to play or move forward
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (Utility.IsTokenPositionValid(tokens[i], CurrentDiceNumber))
                    {
                        validTokens.Add(i);
                    }
                }
            }
            return validTokens;
        }

        public override bool IsTokenMovementPossible(IPlayer player)
        {
            bool isTokenMovementPossible = false;

            IToken[] tokens = player.Tokens;

            if (CurrentDiceNumber != 6)
            {
                if (!(IsAnyTokenOutOfPocket(tokens)))
                {
                    isTokenMovementPossible = false;
                }
                else
                {
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        if (tokens[i].IsOutOfPocket && Utility.IsTokenPositionValid(tokens[i], CurrentDiceNumber))
                        {
                            isTokenMovementPossible = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (Utility.IsTokenPositionValid(tokens[i], CurrentDiceNumber))
                    {
                        isTokenMovementPossible = true;
                        break;
                    }
                }
            }
            return isTokenMovementPossible;
        }

        private bool IsAnyTokenOutOfPocket(IToken[] tokens)
        {
            bool isAnyTokenOutOfPocket = false;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].IsOutOfPocket)
                {
                    isAnyTokenOutOfPocket = true;
                    break;
                }
            }
            return isAnyTokenOutOfPocket;
        }
    }
}
