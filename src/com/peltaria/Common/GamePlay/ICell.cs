using System.Collections.Generic;

namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// A board cell as the game logic and the computer see it.
    /// </summary>
    public interface ICell
    {
        /// <summary>
        /// What the cell is.
        /// </summary>
        CellType CellType { get; }

        /// <summary>
        /// The tokens standing on the cell.
        /// </summary>
        IList<IToken> ListOfTokens { get; }

        /// <summary>
        /// For a ladder or snake cell, the path index where the token ends up.
        /// </summary>
        int DestinationCell { get; }
    }
}
