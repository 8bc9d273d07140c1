// Stand-in for the Unity engine (UnityEngine.Events): plain, called members only.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>A callback with no arguments.</summary>
    public delegate void UnityAction();

    /// <summary>A callback with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A callback with two arguments.</summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A callback with three arguments.</summary>
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Keeps the listeners of an event in the order they were added.</summary>
    public abstract class UnityEventBase<TAction> where TAction : System.Delegate
    {
        private List<TAction> listeners = new List<TAction>();

        /// <summary>Adds a listener, called after those already added.</summary>
        public void AddListener(TAction call)
        {
            listeners.Add(call);
        }

        /// <summary>A copy with its own list of the same listeners (for Instantiate).</summary>
        internal T Copy<T>() where T : UnityEventBase<TAction>
        {
            T copy = (T)MemberwiseClone();
            copy.listeners = new List<TAction>(listeners);
            return copy;
        }

        /// <summary>The listeners at the time of the call (a copy, so listeners may change the list).</summary>
        protected TAction[] Snapshot()
        {
            return listeners.ToArray();
        }
    }

    /// <summary>An event with no arguments.</summary>
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        /// <summary>Calls every listener in order.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in Snapshot())
            {
                call();
            }
        }
    }

    /// <summary>An event with one argument.</summary>
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        /// <summary>Calls every listener in order.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Snapshot())
            {
                call(arg0);
            }
        }
    }

    /// <summary>An event with two arguments.</summary>
    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        /// <summary>Calls every listener in order.</summary>
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in Snapshot())
            {
                call(arg0, arg1);
            }
        }
    }

    /// <summary>An event with three arguments.</summary>
    public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
    {
        /// <summary>Calls every listener in order.</summary>
        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (UnityAction<T0, T1, T2> call in Snapshot())
            {
                call(arg0, arg1, arg2);
            }
        }
    }
}
