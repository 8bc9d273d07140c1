// Stand-in for the Unity engine (UnityEngine): plain, called members only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Space for Transform.Rotate.</summary>
    public enum Space
    {
        /// <summary>World axes.</summary>
        World = 0,
        /// <summary>Local axes.</summary>
        Self = 1
    }

    /// <summary>
    /// Position, rotation, scale and place in the hierarchy of a GameObject. Enumerating it gives the children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform parentValue;

        /// <summary>The children in sibling order.</summary>
        internal List<Transform> children = new List<Transform>();

        /// <summary>Position relative to the parent.</summary>
        public Vector3 localPosition { get; set; }

        /// <summary>Rotation relative to the parent.</summary>
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>Scale relative to the parent.</summary>
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform()
        {
        }

        /// <summary>Takes the place of another Transform (AddComponent&lt;RectTransform&gt;).</summary>
        internal void TakeOver(Transform old)
        {
            Attach(old.gameObject);
            parentValue = old.parentValue;
            children = old.children;
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            foreach (Transform child in children)
            {
                child.parentValue = this;
            }
            if (parentValue != null)
            {
                parentValue.children[parentValue.children.IndexOf(old)] = this;
            }
        }

        /// <summary>The parent, or null for a root object. Setting keeps the world position.</summary>
        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        /// <summary>The topmost Transform above this one (itself for a root).</summary>
        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentValue != null)
                {
                    t = t.parentValue;
                }
                return t;
            }
        }

        /// <summary>Number of children.</summary>
        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>The child at that sibling index.</summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Moves under a new parent, keeping the world position.</summary>
        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>Moves under a new parent (null: a root object).</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.parentValue)
            {
                if (t == this)
                {
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            else
            {
                EngineLoop.UnregisterRoot(gameObject);
            }
            parentValue = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else
            {
                EngineLoop.RegisterRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
            }
            EngineLoop.RefreshTree(gameObject);
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        /// <summary>Finds a child (active or not) by name, or a descendant by a path such as "a/b".</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>Moves to that index among the siblings.</summary>
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null)
            {
                EngineLoop.SetRootIndex(gameObject, index);
                return;
            }
            List<Transform> list = parentValue.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        /// <summary>The children, in order.</summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        /// <summary>World position.</summary>
        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        /// <summary>World rotation.</summary>
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        /// <summary>World rotation as Euler angles in degrees.</summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Local rotation as Euler angles in degrees.</summary>
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>World scale (no shear).</summary>
        private Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        /// <summary>A local point in world space.</summary>
        private Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentValue == null ? local : parentValue.TransformPoint(local);
        }

        /// <summary>A world point in local space.</summary>
        private Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parentValue == null ? p : parentValue.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        /// <summary>Rotates by Euler angles in degrees.</summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        /// <summary>Rotates by Euler angles in degrees.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        /// <summary>Rotates by angle degrees about an axis (local axes by default).</summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

    }

    /// <summary>
    /// The Transform of a UI object: anchored position (the local x and y), size and anchors.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        /// <summary>Size beyond what the anchors give.</summary>
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>Lower left anchor, relative to the parent's rectangle.</summary>
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>Upper right anchor, relative to the parent's rectangle.</summary>
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>The point it turns around, relative to its own rectangle.</summary>
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>Position of the pivot relative to the anchors (here: the local x and y).</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>The anchored position with the local z.</summary>
        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        /// <summary>The rectangle in local space, around the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (parent is RectTransform p)
                {
                    Rect pr = p.rect;
                    size += Vector2.Scale(anchorMax - anchorMin, new Vector2(pr.width, pr.height));
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }
}
