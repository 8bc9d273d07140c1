/*
 * Glides a UI element into a new parent. StartAnimation reparents it, and then each frame moves
 * its anchoredPosition 30% of the remaining way to zero until it is within 0.01. Example: 100, 70,
 * 49, 34.3, and so on.
 */
using UnityEngine;
using Com.Peltaria.Common.GamePlay;


namespace Com.Peltaria.Ludo.GamePlay
{
    public class StartCellToHome : MonoBehaviour
    {
        
        [SerializeField]
        private GameObject parent;

        private bool smoothMove;

        public void StartAnimation()
        {
            // Setting transform.parent keeps the world position, so the element starts where it
            // was and then slides to the new anchor.
            transform.parent = parent.transform;
            smoothMove = true;
        }

        void Update()
        {
            SmoothMove();
        }

        void SmoothMove()
        {
            if (smoothMove)
            {
                RectTransform obj = GetComponent<RectTransform>();
                obj.anchoredPosition = Vector2.Lerp(obj.anchoredPosition, Vector2.zero, .3f);
                if (Mathf.Abs(Vector2.Distance(obj.anchoredPosition, Vector2.zero)) < .01f)
                {
                    Debug.Log("StartCellToHome is zero");
                    smoothMove = false;
                }
            }
        }

    }
}
