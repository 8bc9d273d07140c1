// Stand-in for the Unity engine (UnityEngine): plain, called members only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private static int nextInstanceId = 1;
        private readonly int instanceId = nextInstanceId++;
        private string objectName = "";

        /// <summary>True once the object has been destroyed.</summary>
        internal bool destroyed;

        /// <summary>The object's name.</summary>
        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }

        /// <summary>A number unique to this object.</summary>
        public int GetInstanceID()
        {
            return instanceId;
        }

        /// <summary>Destroys the object at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
            {
                return;
            }
            EngineLoop.ScheduleDestroy(obj, t);
        }

        /// <summary>Old name of Destroy.</summary>
        public static void DestroyObject(Object obj, float t = 0f)
        {
            Destroy(obj, t);
        }

        /// <summary>Keeps the target's GameObject across scene loads (root objects only, as in Unity).</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component component)
            {
                go = component.gameObject;
            }
            if (go == null)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keptOnLoad = true;
        }

        /// <summary>Clones a GameObject or a component (with its whole GameObject).</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        /// <summary>Clones under the given parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        /// <summary>Clones under the given parent.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays);
        }

        /// <summary>Clones at the given position and rotation.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Cloner.Clone(original, null, true);
            Transform t = Cloner.TransformOf(clone);
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return clone;
        }

        /// <summary>Clones a GameObject or a component (with its whole GameObject).</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, true);
        }

        /// <summary>The first loaded object of the type on an active GameObject.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first loaded object of the type on an active GameObject.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object found in EngineLoop.FindObjects(type))
            {
                return found;
            }
            return null;
        }

        /// <summary>Every loaded object of the type on active GameObjects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object found in EngineLoop.FindObjects(typeof(T)))
            {
                list.Add((T)found);
            }
            return list.ToArray();
        }

        /// <summary>Every loaded object of the type on active GameObjects.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(EngineLoop.FindObjects(type)).ToArray();
        }

        /// <summary>False for null and for destroyed objects.</summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        /// <summary>Unity equality: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null);
            bool bNull = ReferenceEquals(b, null);
            if (aNull && bNull)
            {
                return true;
            }
            if (aNull)
            {
                return b.destroyed;
            }
            if (bNull)
            {
                return a.destroyed;
            }
            return ReferenceEquals(a, b);
        }

        /// <summary>Unity inequality.</summary>
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>Unity equality.</summary>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            return ReferenceEquals(this, other);
        }

        /// <summary>The instance id.</summary>
        public override int GetHashCode()
        {
            return instanceId;
        }

        /// <summary>The name and type.</summary>
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    /// <summary>
    /// Copies a GameObject hierarchy as Instantiate does: components are copied field by field and
    /// references to objects inside the copied hierarchy are pointed at their copies.
    /// </summary>
    internal static class Cloner
    {
        /// <summary>The transform of a GameObject or component.</summary>
        internal static Transform TransformOf(Object obj)
        {
            if (obj is GameObject go)
            {
                return go.transform;
            }
            if (obj is Component c)
            {
                return c.transform;
            }
            return null;
        }

        /// <summary>Clones the object (a GameObject, a component with its GameObject, or an asset).</summary>
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject sourceGo = original as GameObject;
            if (original is Component comp)
            {
                sourceGo = comp.gameObject;
            }
            if (sourceGo == null)
            {
                Object copy = (Object)CloneMethod.Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            EngineLoop.BeginDeferred();
            GameObject cloneGo;
            try
            {
                cloneGo = CopyTree(sourceGo, map);
                cloneGo.name = sourceGo.name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Value is Component c && !(c is Transform))
                    {
                        Remap(c, map);
                    }
                }
                Transform sourceTransform = sourceGo.transform;
                if (parent != null)
                {
                    cloneGo.transform.SetParent(parent, false);
                    if (worldPositionStays)
                    {
                        cloneGo.transform.position = sourceTransform.position;
                        cloneGo.transform.rotation = sourceTransform.rotation;
                    }
                }
            }
            finally
            {
                EngineLoop.EndDeferred();
            }
            return (Object)map[original];
        }

        private static readonly MethodInfo CloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelf;
            map[source] = go;
            Transform st = source.transform;
            if (st is RectTransform srt)
            {
                go.AddComponent<RectTransform>();
                RectTransform rt = (RectTransform)go.transform;
                rt.sizeDelta = srt.sizeDelta;
                rt.anchorMin = srt.anchorMin;
                rt.anchorMax = srt.anchorMax;
                rt.pivot = srt.pivot;
            }
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            map[st] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)CloneMethod.Invoke(c, null);
                copy.ResetForClone(go);
                go.components.Add(copy);
                EngineLoop.ComponentAdded(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value == null)
                    {
                        continue;
                    }
                    if (value is Object && map.TryGetValue(value, out object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object item = copy.GetValue(i);
                            if (item != null && map.TryGetValue(item, out object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        f.SetValue(c, copy);
                    }
                    else if (value is System.Collections.IList list && f.FieldType.IsGenericType
                        && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                        foreach (object item in list)
                        {
                            copy.Add(item != null && map.TryGetValue(item, out object m) ? m : item);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
