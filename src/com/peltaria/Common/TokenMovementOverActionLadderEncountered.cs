/*
 * Movement-end action for a ladder cell: the current player moves to the cell's destination, and
 * the turn is not switched.
 */
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Common
{
	public class TokenMovementOverActionLadderEncountered : ITokenMovementOverAction
	{
		public bool IsSwitchTurnNeeded()
		{
			return false;
		}

		public void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell)
		{
			players[gameLogic.CurrentPlayerTurn].MoveOnLadder(cell.DestinationCell);			
		}
	}
}
