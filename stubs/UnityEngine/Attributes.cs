// Stand-in for the Unity engine (UnityEngine): inspector and component attributes, called members only.
using System;

namespace UnityEngine
{
    /// <summary>Serializes a private field (JsonUtility honours it).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Hides a field in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>An inspector tooltip.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>The tooltip.</summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>A place in the editor's Add Component menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>The menu path.</summary>
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>Components that AddComponent adds first when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>First required type.</summary>
        public Type m_Type0;

        /// <summary>Second required type.</summary>
        public Type m_Type1;

        /// <summary>Third required type.</summary>
        public Type m_Type2;

        /// <summary>Requires one component.</summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        /// <summary>Requires two components.</summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        /// <summary>Requires three components.</summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>The field's former name, so data saved under it still loads.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : System.Attribute
    {
        /// <summary>The former name.</summary>
        public FormerlySerializedAsAttribute(string oldName)
        {
            this.oldName = oldName;
        }

        /// <summary>The former name.</summary>
        public string oldName { get; }
    }
}
