// Stand-in for the Unity engine (UnityEngine.UI graphics, Canvas, CanvasGroup): plain, called members only.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>A UI root or nested canvas; only its sorting values are kept.</summary>
    public sealed class Canvas : Behaviour
    {
        /// <summary>Order among canvases of the same layer (higher is drawn on top).</summary>
        public int sortingOrder { get; set; }

        /// <summary>The sorting layer the canvas is drawn in.</summary>
        public string sortingLayerName { get; set; } = "Default";
    }

    /// <summary>Fades a branch of the UI as a whole.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;

        /// <summary>Opacity of the branch, 0 to 1.</summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of the drawn UI elements: a colour and whether clicks hit it.</summary>
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;

        private bool m_RaycastTarget = true;

        /// <summary>The tint.</summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Whether the element receives clicks.</summary>
        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        /// <summary>The element's RectTransform.</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    /// <summary>A Graphic that masks may clip.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>A text label.</summary>
    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        /// <summary>A label starts dark grey, as in Unity.</summary>
        public Text()
        {
            color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        }

        /// <summary>The shown text (null is kept as empty).</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        /// <summary>The font.</summary>
        public Font font { get; set; }

        /// <summary>The font size.</summary>
        public int fontSize { get; set; } = 14;

        /// <summary>Where the text sits in its rectangle.</summary>
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
    }

    /// <summary>A sprite picture, possibly partly filled.</summary>
    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        /// <summary>The shown sprite.</summary>
        public Sprite sprite { get; set; }

        /// <summary>Whether the sprite keeps its proportions.</summary>
        public bool preserveAspect { get; set; }

        /// <summary>How much of a filled image shows, 0 to 1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
