using System;
using System.Collections;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Snake.GamePlay
{
    /// <summary>
    /// Sits under the head cell of a snake. A token bitten there is put under this object, rides
    /// the snake for slideTime seconds, and is then reported so its player can drop it on the tail.
    /// </summary>
    public class TokenMovementOnSnake : MonoBehaviour
    {
        /// <summary>
        /// Raised with the token's GameObject when the ride is over.
        /// </summary>
        public static Action<GameObject> onTokenMovementOver;

        [SerializeField]
        private float slideTime = 1f;

        /// <summary>
        /// Starts the ride of the token that was just put under this object.
        /// </summary>
        public void MoveToken()
        {
            Token token = GetComponentInChildren<Token>();
            Debug.Log("Snake bites token " + token.name);
            StartCoroutine(Slide(token.gameObject));
        }

        private IEnumerator Slide(GameObject token)
        {
            yield return new WaitForSeconds(slideTime);
            Debug.Log("Snake ride over " + token.name);
            if (onTokenMovementOver != null)
            {
                onTokenMovementOver(token);
            }
        }
    }
}
