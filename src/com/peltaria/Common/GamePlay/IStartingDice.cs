namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Scripts the opening rolls of a match.
    /// </summary>
    public interface IStartingDice
    {
        /// <summary>
        /// The scripted number for this player's roll, or -1 once the opening is over.
        /// </summary>
        int GetDiceNumberToStart(int currentPlayerIndex);
    }
}
