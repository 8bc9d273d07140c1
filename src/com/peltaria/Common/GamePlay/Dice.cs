/*
 * Static entry points that locate the scene's DiceRoll component on every call and forward a roll
 * or a reset to it, with DiceData carrying the players, the callback to run after the roll
 * animation, the forced-roll fields and the animation style.
 */
using System;
using UnityEngine;

namespace Com.Peltaria.Common.GamePlay
{
    public class Dice
    {
        /// <summary>
        /// Roll Dice.
        /// </summary>
        /// <param name="diceData">DiceData object</param>
        public static int Roll(DiceData diceData)
        {
            // The returned number is known at once; the animation and the OnDiceRollOver callback
            // follow later.
            DiceRoll dice = UnityEngine.Object.FindObjectOfType<DiceRoll>();
            return dice.Roll(diceData);
        }
        
        /// <summary>
        /// Reset Dice
        /// </summary>
        public static void Reset()
        {
            DiceRoll dice = UnityEngine.Object.FindObjectOfType<DiceRoll>();
            dice.Reset();
        }
    }
    
    /// <summary>
    /// Dice Data to send through Roll method
    /// </summary>
    public class DiceData
    {
        public IPlayer[] Players { get; set; }
        public int CurrentPlayerIndex { get; set; }
        public Action<int> OnDiceRollOver { get; set; }

        public bool IsForced { get; set; }
        public int ForcedNumber { get; set; }
        public bool IsTutorialRunning { get; set; }
        public AnimationType AnimationType { get; set; }
    }
}
