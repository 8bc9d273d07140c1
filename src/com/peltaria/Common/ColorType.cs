namespace Com.Peltaria.Common
{
	/// <summary>
	/// A seat colour. The values index the colour tables (Token's step colours, sprite arrays) and
	/// cast straight to TokenType, so the order is fixed; Blue (0) is the default choice.
	/// </summary>
	public enum ColorType
	{
		Blue = 0,
		Red = 1,
		Green = 2,
		Yellow = 3
	}
}
