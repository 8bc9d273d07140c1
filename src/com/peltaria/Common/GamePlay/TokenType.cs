namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// A token's colour. It is cast from ColorType and indexes Token's step colours, so it keeps
    /// ColorType's values.
    /// </summary>
    public enum TokenType
    {
        Blue = 0,
        Red = 1,
        Green = 2,
        Yellow = 3
    }
}
