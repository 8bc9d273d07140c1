/*
 * Static gameplay helpers: a check of whether a dice roll keeps a token within the move limit, and
 * a reset that moves a token's image back into place and tweens its size.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class Utility
    {
        // Check if no.of moves left is greater than or equal to given dice no.
        public static bool IsTokenPositionValid(IToken token, int diceNumber)
        {
            // True only when Moves + diceNumber stays strictly below MAX_TOKEN_MOVES. A sum equal
            // to the limit returns false.
            return (token.Moves + diceNumber < Constants.MAX_TOKEN_MOVES);
        }

        /// <summary>
        /// Needs child 0 to have a RectTransform. It sets that child's anchored position to (0, -8)
        /// and tweens its size to 70 by 70 over time seconds.
        /// </summary>
        public static void ResetToken(Transform transform, float time)
        {
            RectTransform rectTransform = transform.GetChild(0).GetComponent<RectTransform>();
            if (SceneManager.GetActiveScene().name.Equals("Snake"))
            {
                rectTransform.anchoredPosition = new Vector2(0f, -8f);
            }
            else
            {
                rectTransform.anchoredPosition = new Vector2(0f, -8f);
            }

            LeanTween.size(rectTransform, new Vector2(70f, 70f), time);
        }
    }
}
