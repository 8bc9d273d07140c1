/*
 * A Ludo player that gains a computer opponent when its type is set to Computer and asks it which
 * token to move before the base move runs. It also shows or hides its dice parent and toggles its
 * name animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Peltaria.Common.GamePlay;

namespace Com.Peltaria.Ludo.GamePlay
{
    /// <summary>
    /// Player in Ludo.
    /// </summary>
    /// <seealso cref="Player" />
    public class LudoPlayer : Player
    {

        /// <summary>
        /// Sets the player type.
        /// </summary>
        /// <value>
        /// The player type.
        /// </value>
        public override PlayerType PlayerType
        {
            // Each assignment of Computer creates a new Hard-level LudoComputer.
            set
            {
                base.PlayerType = value;
                if (PlayerType == PlayerType.Computer)
                {
                    computer = new LudoComputer(AILevel.Hard);
                }
            }
        }

        public override void MoveToken(int diceNumber, int tokenIndex = -1)
        {
            // -1 means no token was chosen, so the computer picks one from this player's tokens,
            // path cells and specialCell.
            if (tokenIndex == -1)
            {
                tokenIndex = computer.WhichTokenToMove(this.tokens, diceNumber, GetCellsFromPath(), specialCell);
            }
            // A pocketed token's move is passed on with 1 instead of the roll, e.g. 6 becomes 1.
            ModifyDiceNumberIfTokenIsNotOutOfPocket(tokenIndex, ref diceNumber);
            base.MoveToken(diceNumber, tokenIndex);
        }

        public override void Reset(int tokenIndex)
        {
            base.Reset(tokenIndex);
        }

        private void ModifyDiceNumberIfTokenIsNotOutOfPocket(int tokenIndex, ref int diceNumber)
        {
            if (!tokens[tokenIndex].IsOutOfPocket)
            {
                diceNumber = 1;
            }
        }

        public override void SetDiceParent(bool flag)
        {
            diceParent.SetActive(flag);
        }

        public override void AnimateName(bool flag)
        {
            GameObject child = GetComponentInChildren<Text>().gameObject;
            Animator animator = child.GetComponent<Animator>();
            RectTransform rectTransform = child.GetComponent<RectTransform>();
            // Scale is reset before the animator is toggled, so stopping it does not leave the
            // name at a mid-animation size.
            rectTransform.localScale = Vector3.one;
            animator.enabled = flag;
        }
    }
}
