// Stand-in for the Unity engine (UnityEngine): plain, called members only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A part attached to a GameObject. Lookups forward to the GameObject.
    /// </summary>
    public class Component : Object
    {
        private GameObject owner;

        /// <summary>Ties the component to its GameObject.</summary>
        internal void Attach(GameObject go)
        {
            owner = go;
        }

        /// <summary>Prepares a field-by-field copy for its new GameObject.</summary>
        internal virtual void ResetForClone(GameObject go)
        {
            owner = go;
            destroyed = false;
        }

        /// <summary>The GameObject this component is attached to.</summary>
        public GameObject gameObject
        {
            get { return owner; }
        }

        /// <summary>The GameObject's Transform.</summary>
        public Transform transform
        {
            get { return owner.transform; }
        }

        /// <summary>The GameObject's name.</summary>
        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        /// <summary>See GameObject.GetComponent.</summary>
        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        /// <summary>See GameObject.GetComponent.</summary>
        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        /// <summary>See GameObject.GetComponentInChildren.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        /// <summary>See GameObject.GetComponentInChildren.</summary>
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return owner.GetComponentInChildren(type, includeInactive);
        }

        /// <summary>See GameObject.GetComponentsInChildren.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>See GameObject.GetComponentsInChildren.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return owner.GetComponentsInChildren(type, includeInactive);
        }

        /// <summary>See GameObject.GetComponentInParent.</summary>
        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }

        /// <summary>See GameObject.GetComponentInParent.</summary>
        public Component GetComponentInParent(Type type)
        {
            return owner.GetComponentInParent(type);
        }

    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        private bool enabledValue = true;

        /// <summary>Enabled behaviours get Update; switching sends OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                EngineLoop.RefreshBehaviour(this);
            }
        }

        /// <summary>Enabled and on an object active in the hierarchy.</summary>
        public bool isActiveAndEnabled
        {
            get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// The base of the game's scripts: messages found by name, coroutines and Invoke on the frame loop.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Awake has run.</summary>
        internal bool awoken;

        /// <summary>OnEnable has run and OnDisable not since.</summary>
        internal bool enableSent;

        /// <summary>Start has run.</summary>
        internal bool started;

        internal override void ResetForClone(GameObject go)
        {
            base.ResetForClone(go);
            awoken = false;
            enableSent = false;
            started = false;
        }

        /// <summary>Starts a coroutine; it runs at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine, null);
        }

        /// <summary>Starts the coroutine method of that name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the coroutine method of that name with one argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)EngineLoop.CallMethod(this, methodName, value == null ? new object[0] : new[] { value }, true);
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }

        /// <summary>Stops the coroutine running that enumerator.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            EngineLoop.StopCoroutines(this, c => c.Runs(routine));
        }

        /// <summary>Stops the coroutine.</summary>
        public void StopCoroutine(Coroutine routine)
        {
            EngineLoop.StopCoroutines(this, c => c == routine);
        }

        /// <summary>Stops every coroutine started by name with that name.</summary>
        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, c => c.methodName == methodName);
        }

        /// <summary>Calls the named method after time seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        /// <summary>Cancels every pending Invoke of this behaviour.</summary>
        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this, null);
        }

        /// <summary>Cancels the pending Invokes of that method.</summary>
        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName);
        }
    }
}
