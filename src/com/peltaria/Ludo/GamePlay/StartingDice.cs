/*
 * Scripts the opening dice rolls. Until someone rolls a 6, each call draws a random entry from a
 * fixed list and removes it. Drawing the 6 records which player rolled it. After that, players
 * other than the starter draw from a second list until it yields a 6. In all other cases the
 * method returns -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using Com.Peltaria.Ludo.Tutorials;
using Com.Peltaria.Common.GamePlay;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class StartingDice : IStartingDice
    {
        private bool isGameStarted;
        private bool isGameStartedPostDone;
        private int playerIndexWhoStarted;

        private List<int> listToStart;
        private List<int> listToPostStart;

        IRandomGenerator randomGenerator;

        public StartingDice(IRandomGenerator randomGenerator)
        {
            listToStart = CreateListToStart();
            listToPostStart = CreateListToPostStart();
            this.randomGenerator = randomGenerator;
        }

        public int GetDiceNumberToStart(int currentPlayerIndex)
        {
            int diceNumber = -1;
            if (!isGameStarted)
            {
                // The result indexes the list, so Generate must return a value from 0 to Count -
                // 1. Each list holds exactly one 6, and drawing it ends its phase, so neither list
                // is drawn from while empty.
                int randomIndex = randomGenerator.Generate(0, listToStart.Count);
                diceNumber = listToStart[randomIndex];
                listToStart.RemoveAt(randomIndex);
                // Example: if the third draw gives 6, the current player becomes the starter, and
                // later calls for that player return -1.
                if (diceNumber == 6)
                {
                    isGameStarted = true;
                    playerIndexWhoStarted = currentPlayerIndex;
                }
            }
            else if (!isGameStartedPostDone &&
                currentPlayerIndex != playerIndexWhoStarted)
            {
                int randomIndex = randomGenerator.Generate(0, listToPostStart.Count);
                diceNumber = listToPostStart[randomIndex];
                listToPostStart.RemoveAt(randomIndex);
                if (diceNumber == 6)
                {
                    isGameStartedPostDone = true;
                }
            }

            return diceNumber;
        }

        private List<int> CreateListToStart()
        {
            return new List<int>()
            {
                2, 3, 5,
                6, 1, 4,
                3, 5,
            };
        }

        private List<int> CreateListToPostStart()
        {
            return new List<int>()
            {
                2, 6, 5
            };
        }
    }
}
