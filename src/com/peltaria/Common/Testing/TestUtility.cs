/*
 * Static switches for manual dice testing: a flag, off by default, and an integer roll value.
 */
namespace Com.Peltaria.Common.Testing
{
	public class TestUtility
	{
		public static bool isManualDiceTest  = false;
		public static int diceRollTest;		
	}
}
