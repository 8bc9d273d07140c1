/*
 * Arranges the tokens that share one parent object so they stay visible side by side. Handle
 * collects the child Token components and moves those with PlayerIndex 4 to the end. For two to
 * eight tokens it then gives each token's first child a fixed offset and size from lookup tables,
 * and a canvas sorting order based on the token's position in the list. A single remaining token
 * is restored through the shared reset utility.
 */
using System.Linq;
using UnityEngine;

namespace Com.Peltaria.Common.GamePlay
{
    public class MultipleTokenHandler : MonoBehaviour
    {
        public void Handle()
        {
            var tokens = GetComponentsInChildren<Token>();
            // Tokens with PlayerIndex 4 go last, so they take the last table slots and the highest
            // sorting order. The other tokens keep their relative order.
            tokens = RearrangeTokens(tokens);

            if (tokens.Length > 1)
            {
                var xValues = GetXPositionValues(tokens.Length);
                var yValues = GetYPositionValues(tokens.Length);
                int size = GetSize(tokens.Length);

                // Token i gets sortingOrder i+1, so later tokens draw on top. For example, three
                // tokens get offsets (8,0), (-8,0) and (0,-10) at size 45.
                for (int i = 0; i < tokens.Length; i++)
                {
                    var rectTransform = tokens[i].transform.GetChild(0).GetComponent<RectTransform>();
                    rectTransform.anchoredPosition = new Vector2(xValues[i], yValues[i]);
                    tokens[i].GetComponent<Canvas>().sortingOrder = i+1;
                    rectTransform.sizeDelta = new Vector2(size, size);
                }
            }
            else if (tokens.Length == 1)
            {
                // With zero tokens nothing happens. A single token is reset rather than laid out
                // from the tables.
                Com.Peltaria.Ludo.GamePlay.Utility.ResetToken(tokens[0].transform, 0.3f);
            }
        }

        private Token[] RearrangeTokens(Token[] tokens) { // to accomodate purple color
            var purple = tokens.Where(t => t.PlayerIndex == 4).ToArray();
            var rest = tokens.Where(t => !(t.PlayerIndex == 4)).ToArray();
            return rest.Concat(purple).ToArray();
        }

        /// <summary>
        /// Counts above four all get size 40. Handle still supports only up to eight tokens,
        /// because the position tables throw beyond that.
        /// </summary>
        private int GetSize(int tokenCount)
        {
            if (tokenCount == 2)
                return 50;
            else if (tokenCount == 3)
                return 45;
            else if (tokenCount >= 4)
                return 40;
            else
                throw new UnityException("Invalid Input tokenCount must be greater than 2 ");
        }
        /// <summary>
        /// Tokens fill an upper row at y 0 and then a lower row at y -10, except for two tokens,
        /// which sit together at -5. Index i in each table belongs to token i.
        /// </summary>
        private int[] GetYPositionValues(int tokenCount)
        {
            if (tokenCount == 2)
                return new int[] { -5, -5 };
            else if (tokenCount == 3)
                return new int[] { 0, 0, -10 };
            else if (tokenCount == 4)
                return new int[] { 0, 0, -10, -10 };
            else if (tokenCount == 5)
                return new int[] { 0, 0, 0, 0, -10 };
            else if (tokenCount == 6)
                return new int[] { 0, 0, 0, 0, -10, -10 };
            else if (tokenCount == 7)
                return new int[] { 0, 0, 0, 0, -10, -10, -10 };
            else if (tokenCount == 8)
                return new int[] { 0, 0, 0, 0, -10, -10, -10, -10 };
            else
                throw new UnityException("Not sure what to throw");
        }

        /// <summary>
        /// Rows of up to four tokens use x values 12, 4, -4, -12; counts of two to four use 8 and
        /// -8.
        /// </summary>
        private int[] GetXPositionValues(int tokenCount)
        {
            if (tokenCount == 2)
                return new int[] { 8, -8 };
            else if (tokenCount == 3)
                return new int[] { 8, -8, 0 };
            else if (tokenCount == 4)
                return new int[] { 8, -8, 8, -8 };
            else if (tokenCount == 5)
                return new int[] { 12, 4, -4, -12, 0 };
            else if (tokenCount == 6)
                return new int[] { 12, 4, -4, -12, 4, -4 };
            else if (tokenCount == 7)
                return new int[] { 12, 4, -4, -12, 12, 4, -4 };
            else if (tokenCount == 8)
                return new int[] { 12, 4, -4, -12, 12, 4, -4, -12 };
            else
                throw new UnityException("Not sure what to throw");
        }

    }
}
