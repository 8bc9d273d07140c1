using Com.Peltaria.Common.GamePlay;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Snake.GamePlay
{
    /// <summary>
    /// Player in Snakes and Ladders: one token, tokens[0], that walks the 100-cell path and rides
    /// ladders and snakes.
    /// </summary>
    /// <seealso cref="Player" />
    public class SnakePlayer : Player
    {
        /// <summary>
        /// With a single token there is nothing to choose, so the computer's call without an
        /// index (-1) moves token 0.
        /// </summary>
        public override void MoveToken(int diceNumber, int tokenIndex = -1)
        {
            if (tokenIndex == -1)
            {
                tokenIndex = 0;
            }
            Debug.Log("Snake MoveToken " + PlayerIndex + " : " + diceNumber);
            base.MoveToken(diceNumber, tokenIndex);
        }

        /// <summary>
        /// Climbs the ladder: token 0 jumps to destinationIndex and reports a forward move.
        /// </summary>
        public override void MoveOnLadder(int destinationIndex)
        {
            Debug.Log("Snake MoveOnLadder " + PlayerIndex + " to " + destinationIndex);
            tokens[0].MoveOnLadder(path, destinationIndex);
        }

        /// <summary>
        /// Drops token 0 on the snake's tail at destinationIndex; it reports a backward move.
        /// </summary>
        public override void MoveOnSnake(int destinationIndex)
        {
            Debug.Log("Snake MoveOnSnake " + PlayerIndex + " to " + destinationIndex);
            tokens[0].MoveOnSnake(path, destinationIndex);
        }

        /// <summary>
        /// Shows or hides the seat's dice holder.
        /// </summary>
        public override void SetDiceParent(bool flag)
        {
            diceParent.SetActive(flag);
        }

        /// <summary>
        /// Starts or stops the name label's animation.
        /// </summary>
        public override void AnimateName(bool flag)
        {
            // Resets the name scale so a disabled animation does not leave it enlarged.
            GameObject child = GetComponentInChildren<Text>().gameObject;
            Animator animator = child.GetComponent<Animator>();
            RectTransform rectTransform = child.GetComponent<RectTransform>();
            rectTransform.localScale = Vector3.one;
            animator.enabled = flag;
        }
    }
}
