namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// What a board cell is. Ludo uses Normal, Turn, Winner, Star, Start and Safe (Star, Start and
    /// Safe protect tokens from capture); Snakes and Ladders uses Normal, Winner, Ladder (foot of
    /// a ladder) and Snake (head of a snake), whose Cell.DestinationCell is where the token ends.
    /// </summary>
    public enum CellType
    {
        Normal = 0,
        Turn,
        Winner,
        Star,
        Start,
        Safe,
        Ladder,
        Snake
    }
}
