namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// What happens once a token has finished moving, chosen by the game logic from the cell it
    /// reached.
    /// </summary>
    public interface ITokenMovementOverAction
    {
        /// <summary>
        /// True when the turn passes on after the action.
        /// </summary>
        bool IsSwitchTurnNeeded();

        /// <summary>
        /// Carries out the action for the token that stopped on the cell.
        /// </summary>
        void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell);
    }
}
