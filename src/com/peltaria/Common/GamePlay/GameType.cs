namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// The board game: Ludo (the default) or Snakes and Ladders. Single is the type NSDK checks
    /// before reloading after a rematch ad; no board of this game has it.
    /// </summary>
    public enum GameType
    {
        Ludo = 0,
        Snake = 1,
        Single = 2
    }
}
