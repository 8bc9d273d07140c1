/*
 * Movement-end action for landing on an opponent's token: that token is reset by its owner, the
 * game logic is flagged that a cross happened, and the turn is kept.
 */
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Common
{
	public class TokenMovementOverActionLudoCrossed : ITokenMovementOverAction
	{
		public bool IsSwitchTurnNeeded()
		{
			return false;
		}

		public void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell)
		{
			IToken opponentToken = gameLogic.GetOpponentToken(token, cell);
			players[opponentToken.PlayerIndex].Reset(opponentToken.TokenIndex);
			gameLogic.WasLastActionCrossed = true;
			Audio.instance.PlayEffect(8);
		}
	}
}
