// Stand-in for the Unity engine (UnityEngine.UI selectables): plain, called members only.
// Click, Submit and Choose are the host's way in: they do what a tap, a typed entry or a picked
// item would do, and nothing when the control is not interactable, disabled or inactive.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the controls the user can operate.</summary>
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;

        /// <summary>Whether the control accepts input.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>True when the user could operate it now: interactable, enabled and active in the hierarchy.</summary>
        protected bool CanBeUsed()
        {
            return m_Interactable && enabled && gameObject.activeInHierarchy;
        }
    }

    /// <summary>A push button.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>The event raised by a click.</summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>Raised when the button is clicked.</summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>Host: clicks the button. Raises onClick and returns true if it can be used; else false.</summary>
        public bool Click()
        {
            if (!CanBeUsed())
            {
                return false;
            }
            m_OnClick.Invoke();
            return true;
        }

        /// <summary>A pointer click clicks the button.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Click();
        }

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            m_OnClick = m_OnClick.Copy<ButtonClickedEvent>();
        }
    }

    /// <summary>An on/off switch, optionally one of a ToggleGroup.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>The event raised with the new state.</summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;
        private ToggleGroup m_Group;

        /// <summary>Raised with the new state when isOn changes.</summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>The group in which at most one toggle is on.</summary>
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (m_Group != null && m_IsOn)
                {
                    m_Group.NotifyToggleOn(this);
                }
            }
        }

        /// <summary>The state. Setting a new state raises onValueChanged; turning on turns the group's others off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        private void Set(bool value)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            // As in Unity: a group (none here may be all off) keeps this one on.
            if (m_Group != null && (m_IsOn || !m_Group.AnyTogglesOn()))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            onValueChanged.Invoke(m_IsOn);
        }

        /// <summary>Host: taps the toggle. Flips isOn and returns true if it can be used; else false.</summary>
        public bool Click()
        {
            if (!CanBeUsed())
            {
                return false;
            }
            isOn = !isOn;
            return true;
        }

        /// <summary>A pointer click taps the toggle.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Click();
        }

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            onValueChanged = onValueChanged.Copy<ToggleEvent>();
        }
    }

    /// <summary>Keeps at most one of its toggles on (the toggles whose group it is, on active objects).</summary>
    public class ToggleGroup : UIBehaviour
    {
        private IEnumerable<Toggle> Toggles()
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>())
            {
                if (t.group == this)
                {
                    yield return t;
                }
            }
        }

        /// <summary>Turns off every other toggle of the group.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in new List<Toggle>(Toggles()))
            {
                if (t != toggle)
                {
                    t.isOn = false;
                }
            }
        }

        /// <summary>True if a toggle of the group is on.</summary>
        public bool AnyTogglesOn()
        {
            foreach (Toggle t in Toggles())
            {
                if (t.isOn)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>A one-line text entry.</summary>
    public class InputField : Selectable
    {
        /// <summary>The event raised with the text when editing ends.</summary>
        public class SubmitEvent : UnityEvent<string>
        {
        }

        /// <summary>The event raised with the text when it changes.</summary>
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";
        private bool m_ActivateNextUpdate;

        /// <summary>The label that shows the text.</summary>
        public Text textComponent;

        /// <summary>Raised with the text when editing ends.</summary>
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>Raised with the text when it changes.</summary>
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        /// <summary>Whether the field is being edited.</summary>
        public bool isFocused { get; private set; }

        /// <summary>The text. Setting a new text updates the label and raises onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                if (textComponent != null)
                {
                    textComponent.text = m_Text;
                }
                onValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>Starts editing if the field can be used; as in Unity, focus comes at the next LateUpdate.</summary>
        public void ActivateInputField()
        {
            if (CanBeUsed())
            {
                m_ActivateNextUpdate = true;
            }
        }

        private void LateUpdate()
        {
            if (m_ActivateNextUpdate)
            {
                m_ActivateNextUpdate = false;
                isFocused = true;
            }
        }

        /// <summary>
        /// Host: types a whole entry. Sets the text (raising onValueChanged if it changed), ends
        /// editing and raises onEndEdit; returns true if the field can be used, else false.
        /// </summary>
        public bool Submit(string text)
        {
            if (!CanBeUsed())
            {
                return false;
            }
            this.text = text;
            isFocused = false;
            m_ActivateNextUpdate = false;
            onEndEdit.Invoke(m_Text);
            return true;
        }

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            onEndEdit = onEndEdit.Copy<SubmitEvent>();
            onValueChanged = onValueChanged.Copy<OnChangeEvent>();
        }
    }

    /// <summary>A list of options of which one is chosen.</summary>
    public class Dropdown : Selectable
    {
        /// <summary>One option.</summary>
        public class OptionData
        {
            /// <summary>An option with a text.</summary>
            public OptionData(string text)
            {
                this.text = text;
            }

            /// <summary>The option's text.</summary>
            public string text { get; set; }
        }

        /// <summary>The event raised with the new index.</summary>
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;

        /// <summary>The label that shows the chosen option.</summary>
        public Text captionText;

        /// <summary>Raised with the new index when value changes.</summary>
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>The options.</summary>
        public List<OptionData> options
        {
            get { return m_Options; }
        }

        /// <summary>
        /// The chosen index. As in Unity, setting it is ignored while there are no options or if
        /// it is unchanged; else it is clamped to the options, shown, and onValueChanged is raised.
        /// </summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || m_Options.Count == 0)
                {
                    return;
                }
                m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        /// <summary>Shows the chosen option's text in captionText.</summary>
        public void RefreshShownValue()
        {
            if (captionText == null)
            {
                return;
            }
            OptionData data = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)] : null;
            captionText.text = data != null && data.text != null ? data.text : "";
        }

        /// <summary>Adds options with these texts.</summary>
        public void AddOptions(List<string> options)
        {
            foreach (string s in options)
            {
                m_Options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        /// <summary>Host: picks option n from the list; returns true if the dropdown can be used, else false.</summary>
        public bool Choose(int n)
        {
            if (!CanBeUsed())
            {
                return false;
            }
            value = n;
            return true;
        }

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            m_Options = new List<OptionData>(m_Options);
            onValueChanged = onValueChanged.Copy<DropdownEvent>();
        }
    }
}
