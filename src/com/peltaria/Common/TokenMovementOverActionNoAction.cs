/*
 * Default movement-end action: it only calls Handle on the token parent's MultipleTokenHandler and
 * always asks for a turn switch.
 */
using Com.Peltaria.Common.GamePlay;

namespace Com.Peltaria.Common
{
	public class TokenMovementOverActionNoAction : ITokenMovementOverAction
	{
		public bool IsSwitchTurnNeeded()
		{
			return true;
		}

		public void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell)
		{
            token.transform.parent.GetComponent<MultipleTokenHandler>().Handle();
        }
	}
}
