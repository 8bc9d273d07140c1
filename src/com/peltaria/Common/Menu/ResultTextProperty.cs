/*
 * Holds a rank and a colour as strings, with a colon separator constant kept alongside them.
 */
namespace Com.Peltaria.Common.Menu
{
	public class ResultTextProperty
	{
		public const string SEPERATOR = ":";
				
		public string Rank { get; set; }
		public string Color { get; set; }
	}
}
