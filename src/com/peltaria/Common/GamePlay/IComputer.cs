namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Picks the token a computer player moves.
    /// </summary>
    public interface IComputer
    {
        /// <summary>
        /// Index into tokens of the token to move with diceNumber; path is the seat's path and
        /// specialCell the cell before its first one.
        /// </summary>
        int WhichTokenToMove(IToken[] tokens, int diceNumber, ICell[] path, ICell specialCell);
    }
}
