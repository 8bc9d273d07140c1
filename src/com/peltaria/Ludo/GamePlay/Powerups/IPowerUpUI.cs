namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    /// <summary>
    /// Shows a player's power-ups; told about every change of count or state.
    /// </summary>
    public interface IPowerUpUI
    {
        /// <summary>
        /// Shows the new count and state of one power-up.
        /// </summary>
        void UpdateUI(PowerUpType powerUpType, PowerUp powerUp);
    }
}
