/*
 * Holds the settings an accordion group shares: whether items open instantly or with a tween, and
 * how long the tween takes. The required components stack the children vertically, size the group
 * to fit them and give it a ToggleGroup.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions 
{
    [RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
    [AddComponentMenu ("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion :  MonoBehaviour
    {
        /// <summary>
        /// Transition type
        /// </summary>
        public enum Transition
        {
            Instant,
            Tween,
        }

        [SerializeField]
        private Transition m_Transition;

        /// <summary>
        /// Defaults to 0.3; the property setter stores any value as given, including zero or
        /// negative.
        /// </summary>
        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        public float transitionDuration
        {
            get { return m_TransitionDuration; }
            set { m_TransitionDuration = value; }
        }
    }  
}
