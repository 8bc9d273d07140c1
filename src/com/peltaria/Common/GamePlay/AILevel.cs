namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Strength of a computer player.
    /// </summary>
    public enum AILevel
    {
        Hard
    }
}
