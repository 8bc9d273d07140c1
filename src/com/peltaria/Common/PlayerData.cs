/*
 * Plain data for one player: name, colour, language and chosen avatar index.
 */
namespace Com.Peltaria.Common
{
	public class PlayerData
	{
		public string Name;
		public ColorType ColorType;
		public SupportedLanguages supportedLanguage;
		public int playerSelectedAvtaar;
	}
}
