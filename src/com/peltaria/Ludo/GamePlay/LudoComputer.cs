/*
 * Picks the token a computer player moves for one roll by running fixed priorities over the
 * player's unfinished tokens. It first captures a lone opponent. On a six it threatens an opponent
 * or releases a token. Next it finishes a token, and otherwise it moves the best-scored token. The
 * scoring pass writes SafetyValue and the IsInDanger, WillReachWinner and WillPutSomeoneInDanger
 * flags onto each token, and the later checks in WhichTokenToMove read those flags, so scoring
 * must run before them. Cells are read from the path array by a token's Moves count, and GetCell
 * resolves indices that fall behind the start.
 */
using System.Linq;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

/// <summary>
/// LudoComputer
/// </summary>
/// <seealso cref="Com.Peltaria.Common.GamePlay.IComputer" />
namespace Com.Peltaria.Ludo.GamePlay
{
    public class LudoComputer : IComputer
    {
        private AILevel aILevel;
        public LudoComputer(AILevel aILevel)
        {
            this.aILevel = aILevel;
        }

        /// <summary>
        /// Returns which token to move.
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="diceNumber"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public int WhichTokenToMove(IToken[] tokens, int diceNumber, ICell[] path, ICell specialCell)
        {
            // AI Computer don't have to move to the end Position.
            Debug.Log("Tokens Length Before filter:" + tokens.Length);
            // Reassigning the parameter to a new array leaves the caller's array untouched, and
            // every later rule only sees tokens still on their way.
            tokens = tokens.Where(t => !t.IsReachedEnd).ToArray();
            Debug.Log("Tokens Length After filter:" + tokens.Length);

            // Cut others
            int tokenIndex = GetTokenWhichCanCrossOpponentTokens(tokens, diceNumber, path);
            // -1 means no capturing move was found; any other value is a TokenIndex and ends the
            // decision before safety scoring runs.
            if (tokenIndex != -1)
            {
                return tokenIndex;
            }

            // find safety value of tokens
            SetSafetyValues(tokens, diceNumber, path, specialCell);

            // On a six with no token flagged as in danger, the roll goes to threatening an
            // opponent or else to the first pocketed token; if neither exists the later rules
            // still run.
            if (diceNumber == 6 && AreAllTokensSafe(tokens))
            {
                // send token
                if (IsAnyTokenPutSomeoneInDanger(tokens))
                {
                    return GetTokenWhichPutSomeoneInDanger(tokens);
                }
                var pocketTokens = tokens.Where(t => !t.IsOutOfPocket).ToArray();
                if (pocketTokens.Length > 0)
                {
                    tokenIndex = pocketTokens[0].TokenIndex;
                    return tokenIndex;
                }
            }


            // Pick Winner
            Debug.Log("<color=red>Are AllTokensSafe " + AreAllTokensSafe(tokens) + "</color>");
            // A winning move is preferred only when no token is in danger; the first token whose
            // landing cell is a Winner cell is taken.
            if (AreAllTokensSafe(tokens) && CanAnyTokenReachWinnerCell(tokens))
            {
                IToken[] targetTokens = GetTokensWhichCanReachWinnerCell(tokens);
                tokenIndex = targetTokens[0].TokenIndex;

                return tokenIndex;
            }



            // Move Other 

            var outOfPocket = tokens.Where(t => (t.IsOutOfPocket)).ToArray();

            // Valid Tokens
            var validTokens = outOfPocket.Where(t => Utility.IsTokenPositionValid(t, diceNumber)).ToArray();

            // Order by safety
            var orderedTokens = validTokens.OrderByDescending(t => t.SafetyValue)
                                        .ThenByDescending(t => t.Moves).ToArray();

            // Ties in SafetyValue go to the token that has travelled further, e.g. two tokens
            // scoring 0 at Moves 12 and 30 give the one at 30.
            Debug.Log("TokenToMove : " + orderedTokens[0].TokenIndex +
                      " IsReachedEnd " + orderedTokens[0].IsReachedEnd + " Moves " + orderedTokens[0].Moves);
            tokenIndex = orderedTokens[0].TokenIndex;
            return tokenIndex;
        }

        /// <summary>
        /// Callers check IsAnyTokenPutSomeoneInDanger first, because First throws when no token
        /// carries the flag.
        /// </summary>
        private int GetTokenWhichPutSomeoneInDanger(IToken[] tokens)
        {
            return tokens.First(t => t.WillPutSomeoneInDanger).TokenIndex;
        }

        private bool IsAnyTokenPutSomeoneInDanger(IToken[] tokens)
        {
            bool isAnyPuttingSomeoneInDanger = false;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].WillPutSomeoneInDanger)
                {
                    isAnyPuttingSomeoneInDanger = true;
                    break;
                }
            }
            return isAnyPuttingSomeoneInDanger;
        }

        /// <summary>
        /// Reads IsInDanger as left by the last scoring pass; an empty array counts as all safe.
        /// </summary>
        private bool AreAllTokensSafe(IToken[] tokens)
        {
            bool areTokensSafe = true;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].IsInDanger)
                {
                    areTokensSafe = false;
                    break;
                }
            }
            return areTokensSafe;
        }

        private bool CanAnyTokenReachWinnerCell(IToken[] tokens)
        {
            bool canAnyTokenReachWinnerCell = false;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].WillReachWinner)
                {
                    canAnyTokenReachWinnerCell = true;
                    break;
                }
            }
            return canAnyTokenReachWinnerCell;
        }

        private IToken[] GetTokensWhichCanReachWinnerCell(IToken[] tokens)
        {
            return tokens.Where(t => t.WillReachWinner).ToArray();
        }


        /// <summary>
        /// Results are stored on the token objects themselves, not in this class.
        /// </summary>
        private void SetSafetyValues(IToken[] tokens, int diceNumber, ICell[] path, ICell specialCell)
        {
            for (int i = 0; i < tokens.Length; i++)
            {
                SetSafetyValue(tokens[i], diceNumber, path, specialCell);
            }
        }

        /// <summary>
        /// Clears the three flags, then scores only tokens that are out of pocket and have a valid
        /// move, adding four terms: leaving a safe cell, danger at the current cell, reaching a
        /// safe cell, and danger at the landing cell. Example: at Moves 10 on a normal cell with
        /// one opponent three cells behind, a roll of 4 onto a Star cell gives 0 + 11 + 5 + 0 = 16.
        /// Unscored tokens get SafetyValue 0.
        /// </summary>
        private void SetSafetyValue(IToken token, int diceNumber, ICell[] path, ICell specialCell)
        {
            // check after safe
            // check before safe

            int safetyValue = 0;
            Debug.Log("Token " + token.TokenIndex);
            token.IsInDanger = false;
            token.WillReachWinner = false;
            token.WillPutSomeoneInDanger = false;
            if (Utility.IsTokenPositionValid(token, diceNumber) && (token.IsOutOfPocket))
            {
                safetyValue += GetSafeCellSafetyValue(token, diceNumber, path, true);

                safetyValue += GetDangerRangeSafetyValue(token, diceNumber, path, true, specialCell);

                safetyValue += GetSafeCellSafetyValue(token, diceNumber, path, false);

                safetyValue += GetDangerRangeSafetyValue(token, diceNumber, path, false, specialCell);
            }
            Debug.Log("SafetyValue for token " + token.TokenIndex + " : " + safetyValue);
            token.SafetyValue = safetyValue;
        }

        /// <summary>
        /// Checks the current cell when isBefore is true and the landing cell Moves + diceNumber
        /// otherwise; leaving a safe cell costs 5 and reaching one earns 5, so a move between two
        /// safe cells nets 0.
        /// </summary>
        private int GetSafeCellSafetyValue(IToken token, int diceNumber, ICell[] path, bool isBefore)
        {
            int safetyValue = 0;
            int pathIndex = token.Moves;
            if (!isBefore)
            {
                pathIndex = token.Moves + diceNumber;
            }

            if (IsCellSafe(path[pathIndex]))
            {
                Debug.Log(path[pathIndex].CellType + " " + isBefore + " " + token.TokenIndex);
                if (isBefore)
                {
                    Debug.Log("IsSafeBefore");
                    safetyValue -= 5;
                }
                else
                {
                    Debug.Log("IsSafeAfter");
                    safetyValue += 5;
                }

            }
            return safetyValue;
        }

        /// <summary>
        /// Unless the chosen cell is safe, scans the six cells behind it, from index - 1 down to
        /// index - 6, for tokens of another type, each counted separately. For the current cell
        /// each opponent adds Moves + 1 and sets IsInDanger, so a threatened token that has
        /// travelled further scores higher; for the landing cell each opponent subtracts Moves.
        /// </summary>
        private int GetDangerRangeSafetyValue(IToken token, int diceNumber, ICell[] path, bool isBefore, ICell specialCell)
        {
            int safetyValue = 0;
            bool isDestinationInDanger = false;

            int pathIndex = token.Moves;

            if (!isBefore)
            {
                pathIndex += diceNumber;
                // WillReachWinner is only computed on the landing-cell call.
                token.WillReachWinner = IsCellWinner(path[pathIndex]);
            }

            Debug.Log("PathIndex" + pathIndex + " IsSafe " + IsCellSafe(path[pathIndex]));
            if (!IsCellSafe(path[pathIndex]))
            {
                // Near the start these indices go negative, and GetCell turns them into
                // specialCell or wrapped ring cells.
                for (int i = pathIndex - 1; i >= pathIndex - 6; i--)
                {
                    ICell cell = GetCell(i, path, specialCell);
                    for (int ll = 0; ll < cell.ListOfTokens.Count; ll++)
                    {
                        if (cell.ListOfTokens[ll].TokenType != token.TokenType)
                        {
                            if (isBefore)
                            {
                                Debug.Log("InDangerBefore");
                                token.IsInDanger = true;
                                safetyValue += token.Moves + 1;
                            }
                            else
                            {
                                Debug.Log("InDangerAfter");
                                isDestinationInDanger = true;
                                token.IsInDanger = false;
                                safetyValue += -1 * token.Moves;
                            }
                        }
                    }
                }

                // Only when no opponent is behind the landing cell does it look ahead at pathIndex
                // + 1 to pathIndex + 5, stopping at the path end. Each opponent there adds 6 and
                // sets WillPutSomeoneInDanger, e.g. landing at 20 with an opponent at 23 adds 6.
                if (!isDestinationInDanger && !isBefore)
                {
                    for (int i = pathIndex + 1; i < pathIndex + 6 && i < (path.Length); i++)
                    {
                        ICell cell = GetCell(i, path, specialCell);
                        for (int ll = 0; ll < cell.ListOfTokens.Count; ll++)
                        {
                            if (cell.ListOfTokens[ll].TokenType != token.TokenType)
                            {
                                Debug.Log("PutSomeOneInDanger");
                                token.WillPutSomeoneInDanger = true;
                                safetyValue += 6;
                            }
                        }
                    }
                }
            }
            return safetyValue;
        }

        /// <summary>
        /// Maps a path index to a cell: 0..56 is direct, -1 is specialCell, below -1 wraps by
        /// adding 52, the ring length (e.g. -3 becomes 49). Indices of 57 or more return null.
        /// </summary>
        private ICell GetCell(int index, ICell[] path, ICell specialCell)
        {
            ICell cell = null;
            if (index >= 0 && index < 57)
            {
                cell = path[index];
            }
            if (index == -1)
            {
                cell = specialCell;
            }
            if (index < -1)
            {
                index += 52;
                cell = path[index];
            }
            return cell;
        }

        /// <summary>
        /// Validate input provided by user.
        /// </summary>
        /// <param name="tokens"></param>
        /// <param name="diceNumber"></param>
        /// <param name="path"></param>
        private void ValidateInput(IToken[] tokens, int diceNumber, ICell[] path)
        {
            bool hasTokenFound = false;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].Moves > -1)
                {
                    int listSize = path[tokens[i].Moves].ListOfTokens.Count;
                    if (listSize == 0)
                    {
                        throw new InvalidPathException("Invalid Path: No token found on required cell");
                    }

                    bool isTokenFound = false;
                    for (int j = 0; j < listSize; j++)
                    {
                        ICell cell = path[tokens[i].Moves];
                        if (cell.ListOfTokens[j].TokenType == tokens[i].TokenType)
                        {
                            isTokenFound = true;
                            break;
                        }
                    }
                    if (!isTokenFound)
                    {
                        throw new InvalidPathException("Invalid Path: TokenType is invalid");
                    }

                }

                if (Utility.IsTokenPositionValid(tokens[i], diceNumber))
                {
                    hasTokenFound = true;
                }
            }

            if (!hasTokenFound)
            {
                throw new InvalidTokens("No Token can move");
            }
        }

        private bool DoesCellHasTokens(ICell cell)
        {
            return cell.ListOfTokens.Count > 0;
        }

        /// <summary>
        /// Returns the first token, in array order, whose move lands on a non-safe cell holding
        /// exactly one token of another type, or -1. Pocketed tokens are only tried on a six, and a
        /// cell with two or more tokens is never a capture target here.
        /// </summary>
        private int GetTokenWhichCanCrossOpponentTokens(IToken[] tokens, int diceNumber, ICell[] path)
        {
            int tokenIndex = -1;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (Utility.IsTokenPositionValid(tokens[i], diceNumber))
                {
                    if (tokens[i].IsOutOfPocket || diceNumber == 6)
                    {
                        int newPathIndex = tokens[i].Moves + diceNumber;
                        ICell endCell = path[newPathIndex];
                        if (!IsCellSafe(endCell))
                        {
                            if (endCell.ListOfTokens.Count == 1 && endCell.ListOfTokens[0].TokenType != tokens[i].TokenType)
                            {
                                tokenIndex = tokens[i].TokenIndex;
                                break;
                            }
                        }
                    }
                }
            }
            return tokenIndex;
        }

        /// <summary>
        /// Start, Star and Safe cells count as safe: they skip danger scans and are never capture
        /// targets.
        /// </summary>
        private bool IsCellSafe(ICell cell)
        {
            return cell.CellType == CellType.Start || cell.CellType == CellType.Star || cell.CellType == CellType.Safe;
        }

        private bool IsCellWinner(ICell cell)
        {
            return cell.CellType == CellType.Winner;
        }
    }
}
