// Stand-in for the Unity engine (UnityEngine): plain, called members only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene: a name, an active flag, a Transform and a list of components.
    /// </summary>
    public sealed class GameObject : Object
    {
        /// <summary>Components in the order they were added; the Transform is first.</summary>
        internal readonly List<Component> components = new List<Component>();

        /// <summary>The object's own active flag.</summary>
        internal bool activeSelfValue = true;

        /// <summary>Kept across scene loads (DontDestroyOnLoad, on the root).</summary>
        internal bool keptOnLoad;

        /// <summary>Creates an active root object named "New Game Object".</summary>
        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>Creates an active root object with the given name.</summary>
        public GameObject(string name) : this(name, null)
        {
        }

        /// <summary>Creates an active root object with the given name and components.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = new Transform();
            t.Attach(this);
            this.components.Add(t);
            EngineLoop.RegisterRoot(this);
            if (components != null)
            {
                foreach (Type type in components)
                {
                    AddComponent(type);
                }
            }
        }

        /// <summary>The Transform (a RectTransform on UI objects).</summary>
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        /// <summary>The tag ("Untagged" by default).</summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>The object itself.</summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>The object's own active flag.</summary>
        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        /// <summary>Active itself and every parent active.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue)
                {
                    return false;
                }
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Activates or deactivates the object, sending OnEnable/OnDisable as Unity does.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            EngineLoop.RefreshTree(this);
        }

        /// <summary>Adds a component; Awake and OnEnable run at once when the object is active.</summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; Awake and OnEnable run at once when the object is active.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    RectTransform rt = new RectTransform();
                    rt.TakeOver(transform);
                    components[0] = rt;
                }
                return transform;
            }
            foreach (object attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent require = (RequireComponent)attribute;
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            components.Add(component);
            EngineLoop.ComponentAdded(component);
            return component;
        }

        /// <summary>The first component of the type on this object, or null.</summary>
        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>The first component of the type on this object, or null.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The first component of the type here or in the children (depth first, active objects).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        /// <summary>The first component of the type here or in the children (depth first, active objects).</summary>
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>Every component of the type here and in the children.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, typeof(T), includeInactive, list);
            return list.ToArray();
        }

        /// <summary>Every component of the type here and in the children.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            Collect(this, type, includeInactive, list);
            return list.ToArray();
        }

        /// <summary>The first component of the type here or in a parent.</summary>
        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        /// <summary>The first component of the type here or in a parent.</summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    Component c = t.gameObject.GetComponent(type);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>The components of the type on the object and its children, depth first.</summary>
        private static void Collect<T>(GameObject go, Type type, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, type, includeInactive, list);
            }
        }

        /// <summary>
        /// Finds an active object by name, or by a path such as "Canvas/Panel" ("/Canvas" for a root only).
        /// </summary>
        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string path = rootOnly ? name.Substring(1) : name;
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy || (rootOnly && go.transform.parent != null))
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return go;
                }
                Transform found = go.transform.Find(parts[1]);
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            EngineLoop.SendMessage(this, methodName, value);
        }
    }
}
