namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    /// <summary>
    /// A power-up. The value indexes PowerUps.PowerUp and PowerUpUI.powerUpUIData, and equals the
    /// index PowerUpUI reports when a power-up button is pressed.
    /// </summary>
    public enum PowerUpType
    {
        DoubleDice = 0,
        ForcedSix = 1,
        Redo = 2
    }
}
