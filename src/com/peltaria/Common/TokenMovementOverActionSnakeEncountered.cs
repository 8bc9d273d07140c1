/*
 * Movement-end action for a snake cell: the token is moved under the snake-movement object, its
 * animation is started, and a callback moves the current player to the cell's destination once it
 * finishes. The turn is not switched.
 */
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Snake.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Common
{
	public class TokenMovementOverActionSnakeEncountered : ITokenMovementOverAction
	{
		public bool IsSwitchTurnNeeded()
		{
			return false;
		}

		public void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell)
		{
            // Reparents the token under the first TokenMovementOnSnake found below its current
            // parent and zeroes its anchored position, so it starts at that object's anchor.
            token.transform.SetParent(token.transform.parent.GetComponentInChildren<TokenMovementOnSnake>().transform);
            token.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			
            // After reparenting, the parent is the TokenMovementOnSnake object itself, and
            // GetComponentInChildren checks that object first, so MoveToken runs on the same
            // component.
            token.transform.parent.GetComponentInChildren<TokenMovementOnSnake>().MoveToken();
            // The static callback is replaced, not added to, so only the most recent snake's move
            // to its destination runs when the animation reports completion.
            TokenMovementOnSnake.onTokenMovementOver = (obj) =>
            {
                players[gameLogic.CurrentPlayerTurn].MoveOnSnake(cell.DestinationCell);
            };
        }
	}
}
