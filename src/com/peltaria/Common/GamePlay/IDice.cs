namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Decides the number of a roll.
    /// </summary>
    public interface IDice
    {
        /// <summary>
        /// The number of this roll; diceData says whose roll it is and whether it is forced.
        /// </summary>
        int Roll(DiceData diceData);
    }
}
