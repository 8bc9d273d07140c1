namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Who plays a seat: a person on this device (the default, so seat 0 needs no assignment), the
    /// computer, or the remote online player.
    /// </summary>
    public enum PlayerType
    {
        Player = 0,
        Computer,
        Multiplayer
    }
}
