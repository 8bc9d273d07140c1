using System;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Sits on a token next to its Token and Button, and reports a press of the Button with the
    /// token's index.
    /// </summary>
    public class HandleTokenClick : MonoBehaviour
    {
        /// <summary>
        /// Raised with the pressed token's index; GameController listens.
        /// </summary>
        public static Action<int> onTokenClicked;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            int tokenIndex = GetComponent<Token>().TokenIndex;
            Debug.Log("Token clicked : " + tokenIndex);
            if (onTokenClicked != null)
            {
                onTokenClicked(tokenIndex);
            }
        }
    }
}
