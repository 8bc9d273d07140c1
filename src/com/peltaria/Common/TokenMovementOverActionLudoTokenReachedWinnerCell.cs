/*
 * Movement-end action for a token reaching the winner cell: it flags this on the game logic, calls
 * Handle on the parent's MultipleTokenHandler, plays a sound and asks for a turn switch.
 */
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Common
{
	public class TokenMovementOverActionLudoTokenReachedWinnerCell : ITokenMovementOverAction
	{
		public bool IsSwitchTurnNeeded()
		{
			return true;
		}

		public void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell)
		{
			gameLogic.LudoTokenReachedWinner = true;
			token.transform.parent.GetComponent<MultipleTokenHandler>().Handle();
			Audio.instance.PlayEffect(9);
		}
	}
}
