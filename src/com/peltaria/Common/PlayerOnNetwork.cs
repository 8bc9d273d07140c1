/*
 * Player data that adds an AvtaarIndex field alongside the inherited avatar field.
 */
namespace Com.Peltaria.Common
{
	public class PlayerOnNetwork : PlayerData
	{
		public int AvtaarIndex;
	}
}
