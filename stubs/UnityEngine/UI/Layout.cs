// Stand-in for the Unity engine (UnityEngine.UI layout and raycasting): plain, called members only.
// Nothing is laid out or drawn; these components only keep their values and can be enabled or disabled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the layout groups that place their children.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    /// <summary>Base of the groups that place their children in a row or a column.</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        /// <summary>The gap between children.</summary>
        public float spacing { get; set; }
    }

    /// <summary>Places its children in a column.</summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    /// <summary>Sizes its RectTransform to its content.</summary>
    public class ContentSizeFitter : UIBehaviour
    {
    }

    /// <summary>Base of the components that find what a pointer hits.</summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
    }

    /// <summary>
    /// Lets the pointer hit the graphics of its Canvas; the host should not click through a
    /// disabled one.
    /// </summary>
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
