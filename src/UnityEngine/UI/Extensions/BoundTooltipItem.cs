/*
 * Keeps one tooltip that other code shows at a position with given text and then hides. Awake
 * stores the object in the static Instance and hides it at once. If Instance is read before any
 * Awake has run, it searches the scene for a BoundTooltipItem.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
    public class BoundTooltipItem : MonoBehaviour
    {
        public Text TooltipText;
        public Vector3 ToolTipOffset;

        /// <summary>
        /// When several tooltips exist, the last one to run Awake replaces the earlier ones.
        /// </summary>
        private static BoundTooltipItem instance;

        public bool IsActive
        {
            get
            {
                return gameObject.activeSelf;
            }
        }

        private void Awake()
        {
            instance = this;

            // Falls back to the first Text among the children when none was assigned in the
            // Inspector.
            if (!TooltipText) { TooltipText = GetComponentInChildren<Text>(); }

            HideTooltip();
        }

        public void ShowTooltip(string text, Vector3 pos)
        {
            // The text is written only when it changes, which saves needless UI text rebuilds.
            if (TooltipText.text != text)
            {
                TooltipText.text = text;
            }
            // The offset is added to the given position, e.g. pos (100, 50, 0) plus offset (10,
            // -20, 0) puts the tooltip at (110, 30, 0).
            transform.position = pos + ToolTipOffset;

            gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            gameObject.SetActive(false);
        }

        public static BoundTooltipItem Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<BoundTooltipItem>();
                }

                return instance;
            }
        }
    }
}
