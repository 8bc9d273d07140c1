namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Which way a token walks its path; the value is added to Token.Moves on every step.
    /// </summary>
    public enum Direction
    {
        Forward = 1,
        Backward = -1
    }
}
