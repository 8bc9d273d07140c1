// Stand-in for the Unity engine (UnityEngine.EventSystems): plain, called members only.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>The scene's event system; the host sends the pointer events itself.</summary>
    public class EventSystem : UIBehaviour
    {
    }

    /// <summary>Data sent with an event.</summary>
    public class BaseEventData
    {
        /// <summary>Data for the given event system (the host may pass null).</summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>Data sent with a pointer event.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Data for the given event system (the host may pass null).</summary>
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    /// <summary>Marks a receiver of UI events.</summary>
    public interface IEventSystemHandler
    {
    }

    /// <summary>Receives a click (press and release on the same object).</summary>
    public interface IPointerClickHandler : IEventSystemHandler
    {
        /// <summary>Called on a click.</summary>
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Receives a press.</summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        /// <summary>Called on a press.</summary>
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>Receives a release.</summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        /// <summary>Called on a release.</summary>
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>The pointer events an EventTrigger entry can answer.</summary>
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
    }

    /// <summary>
    /// Calls the callbacks of its entries when it receives the matching pointer event. The host
    /// sends the events only to enabled components, as Unity does.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>The event of an entry.</summary>
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        /// <summary>One event type and its callback.</summary>
        public class Entry
        {
            /// <summary>The event type answered.</summary>
            public EventTriggerType eventID = EventTriggerType.PointerClick;

            /// <summary>What is called.</summary>
            public TriggerEvent callback = new TriggerEvent();
        }

        private List<Entry> m_Delegates;

        /// <summary>The entries, in the order they answer.</summary>
        public List<Entry> triggers
        {
            get
            {
                if (m_Delegates == null)
                {
                    m_Delegates = new List<Entry>();
                }
                return m_Delegates;
            }
            set { m_Delegates = value; }
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == id && entry.callback != null)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        /// <summary>Answers a click.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerClick, eventData);
        }

        /// <summary>Answers a press.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerDown, eventData);
        }

        /// <summary>Answers a release.</summary>
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerUp, eventData);
        }
    }
}
