/*
 * Produces each turn's dice number: a forced number is returned as is, a number from the
 * starting-dice source is used directly, and otherwise one of three arrays is drawn from according
 * to how the current and other player compare. Each player's progress score is written onto the
 * player before that comparison. Non-forced results go into a three-roll history, and a six during
 * a tutorial or a third consecutive six triggers a recursive reroll.
 */
using UnityEngine;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using System.Collections.Generic;
using System.Linq;

namespace Com.Peltaria.Ludo.GamePlay
{
    /// <summary>
    /// Ludo Dice shows number after rolling.
    /// </summary>
    /// <seealso cref="GenericDice" />
    public class LudoDice : GenericDice
    {
        /// <summary>
        /// Keeps the last three rolls, so three sixes in a row can be detected.
        /// </summary>
        private List<int> lastThreeDiceNumbers;
        private IStartingDice startingDice;
        private IRandomGenerator randomGenerator;
        private int numberOfTimesDiceRolled;
        public LudoDice(IRandomGenerator randomGenerator, IStartingDice startingDice)
        {
            this.randomGenerator = randomGenerator;
            this.startingDice = startingDice;
            this.numberOfTimesDiceRolled = 0;
            this.lastThreeDiceNumbers = new List<int>();
        }

        public override int Roll(DiceData diceData)
        {
            // Forced numbers skip the counter and the history, so they never count toward three
            // sixes.
            if (diceData.IsForced)
            {
                return diceData.ForcedNumber;
            }
            numberOfTimesDiceRolled++;
            Debug.Log("NumberOfTimesDiceRolled " + numberOfTimesDiceRolled);

            // -1 from the starting-dice source selects the weighted draw below; any other value is
            // used unchanged as the roll.
            int diceNumber = startingDice.GetDiceNumberToStart(diceData.CurrentPlayerIndex);
            if (IsGameAlreadyStarted(diceNumber))
            {
                int[] goodArray = CreateGoodArray();
                int[] badArray = CreateBadArray();
                int[] veryGoodArray = CreateVeryGoodArray();

                SetGamePositionalValues(diceData.Players);
                IPlayer currentPlayer = GetCurrentPlayer(diceData.Players, diceData.CurrentPlayerIndex);
                IPlayer otherPlayer = GetOtherPlayer(diceData.Players, diceData.CurrentPlayerIndex);

                // Tests run in order: fewer tokens out picks very good; trailing by more than 45
                // picks good; the next test can then only pass when leading by more than 45, which
                // picks bad. Example: scores 10 and 60 give 50, so good; 60 and 10 fail the first
                // test but differ by 50, so bad.
                if (CurrentPlayerHasLessTokensOut(currentPlayer, otherPlayer))
                {
                    diceNumber = veryGoodArray[randomGenerator.Generate(0, veryGoodArray.Length)];
                }
                else if ((otherPlayer.GamePositionValue - currentPlayer.GamePositionValue) > 45)
                {
                    Debug.Log("Difference < : " + (currentPlayer.GamePositionValue - otherPlayer.GamePositionValue));
                    diceNumber = goodArray[randomGenerator.Generate(0, goodArray.Length)];
                }
                else if (Mathf.Abs(currentPlayer.GamePositionValue - otherPlayer.GamePositionValue) > 45)
                {
                    Debug.Log("Difference > : " + (currentPlayer.GamePositionValue - otherPlayer.GamePositionValue));
                    diceNumber = badArray[randomGenerator.Generate(0, badArray.Length)];
                }
                else
                {
                    Debug.Log("AreAllPlayersNearWinningPosition : " + AreAllPlayerNearWinningPosition(diceData.Players, 50));
                    // Within a 45 gap, bad is forced when all players are near winning by
                    // threshold 50; otherwise Generate(0, 2) returning 1 picks good and anything
                    // else picks bad.
                    if (AreAllPlayerNearWinningPosition(diceData.Players, 50))
                    {
                        diceNumber = badArray[randomGenerator.Generate(0, badArray.Length)];
                    }
                    else
                    {
                        if (randomGenerator.Generate(0, 2) == 1)
                        {
                            diceNumber = goodArray[randomGenerator.Generate(0, goodArray.Length)];
                        }
                        else
                        {
                            diceNumber = badArray[randomGenerator.Generate(0, badArray.Length)];
                        }
                    }
                }
            }
            // Recorded before the reroll checks, so a rejected six still counts, and each reroll
            // adds its own result.
            AddToLastThree(diceNumber);
            if (diceData.IsTutorialRunning && diceNumber == 6)
            {
                return Roll(diceData);
            }
            // The reroll appends a fourth number, pushing the oldest six out, so the check then
            // covers the newest three.
            if (AreLastThreeRollsSix())
            {
                return Roll(diceData);
            }
            return diceNumber;
        }

        private bool CurrentPlayerHasLessTokensOut(IPlayer currentPlayer, IPlayer otherPlayer)
        {
            int count = currentPlayer.Tokens.Count(t => t.IsOutOfPocket);
            int otherCount = otherPlayer.Tokens.Count(t => t.IsOutOfPocket);
            return count < otherCount;
        }

        private bool IsGameAlreadyStarted(int diceNumber)
        {
            return diceNumber == -1;
        }

        private void SetGamePositionalValues(IPlayer[] players)
        {
            for (int i = 0; i < players.Length; i++)
            {
                SetGamePositionalValue(players[i]);
            }
        }

        /// <summary>
        /// Scores 60 per finished token, -20 per pocketed token and Moves for each token on the
        /// board; e.g. one finished, one pocketed and two at 10 and 25 give 60 - 20 + 10 + 25 = 75.
        /// </summary>
        private void SetGamePositionalValue(IPlayer player)
        {
            int gamePositionValue = 0;
            foreach (IToken token in player.Tokens)
            {
                if (token.IsReachedEnd)
                {
                    gamePositionValue += 60;
                }
                else if (!token.IsOutOfPocket)
                {
                    gamePositionValue += -20;
                }
                else
                {
                    gamePositionValue += token.Moves;
                }
            }
            player.GamePositionValue = gamePositionValue;
        }

        private void AddToLastThree(int diceNumber)
        {
            lastThreeDiceNumbers.Add(diceNumber);
            if (lastThreeDiceNumbers.Count > 3)
            {
                lastThreeDiceNumbers.RemoveAt(0);
            }
        }

        private bool AreLastThreeRollsSix()
        {
            bool value = false;
            if (lastThreeDiceNumbers.Count < 3)
            {
                value = false;
            }
            else if (lastThreeDiceNumbers[0] == 6 && lastThreeDiceNumbers[1] == 6 && lastThreeDiceNumbers[2] == 6)
            {
                value = true;
            }
            return value;
        }
    }
}
