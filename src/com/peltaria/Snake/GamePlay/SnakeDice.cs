using Com.Peltaria.Common.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Snake.GamePlay
{
    /// <summary>
    /// Snakes and Ladders dice: a forced roll gives its number, the scripted opening gives its
    /// numbers, and after that every number from 1 to 6 is equally likely.
    /// </summary>
    public class SnakeDice : IDice
    {
        private IRandomGenerator randomGenerator;
        private IStartingDice startingDice;

        /// <summary>
        /// Uses randomGenerator for free rolls and startingDice for the opening.
        /// </summary>
        public SnakeDice(IRandomGenerator randomGenerator, IStartingDice startingDice)
        {
            this.randomGenerator = randomGenerator;
            this.startingDice = startingDice;
        }

        /// <summary>
        /// The number of this roll.
        /// </summary>
        public int Roll(DiceData diceData)
        {
            if (diceData.IsForced)
            {
                return diceData.ForcedNumber;
            }

            int diceNumber = startingDice.GetDiceNumberToStart(diceData.CurrentPlayerIndex);
            // -1 means the opening is over.
            if (diceNumber == -1)
            {
                diceNumber = randomGenerator.Generate(1, 7);
            }
            Debug.Log("Snake Dice : " + diceNumber);
            return diceNumber;
        }
    }
}
