// Stand-in for the Unity engine (UnityEngine): the frame loop that Unity's player runs. Not a Unity API:
// the host and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames of simulated time: Start, Update, Invoke, coroutines, LateUpdate, end of frame,
    /// then OnFrame, pending destroys and a pending scene load. Loads the scenes the host registered.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>Simulated seconds per frame.</summary>
        public const float FrameStep = 0.02f;

        /// <summary>Raised once per frame after all Updates and coroutines (LeanTween ticks on it).</summary>
        public static event Action OnFrame;

        private enum Phase
        {
            Idle,
            Update,
            EndOfFrame
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public Action Action;
            public float Next;
            public float Rate;
            public bool Cancelled;
        }

        private static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static int deferDepth;
        private static Phase phase = Phase.Idle;
        private static int pendingScene = -1;
        private static bool quitSent;

        /// <summary>Scaled simulated time (Time.time).</summary>
        internal static float time;

        /// <summary>Unscaled simulated time (Time.unscaledTime, realtimeSinceStartup).</summary>
        internal static float unscaledTime;

        /// <summary>Frames run so far.</summary>
        internal static int frameCount;

        /// <summary>The scene loaded last.</summary>
        internal static Scene activeScene = new Scene("", -1);

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Live root objects, in hierarchy order.</summary>
        public static IEnumerable<GameObject> RootObjects
        {
            get
            {
                List<GameObject> live = new List<GameObject>();
                foreach (GameObject go in roots)
                {
                    if (!go.destroyed)
                    {
                        live.Add(go);
                    }
                }
                return live;
            }
        }

        /// <summary>Registers the builder of a scene: it creates the scene's objects.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Loads build index 0, as the built game starts.</summary>
        public static void LoadFirstScene()
        {
            LoadSceneNow(0);
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            keysPending.Add(key);
        }

        /// <summary>Runs frames for that much simulated time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameStep));
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            if (pendingScene >= 0)
            {
                LoadSceneNow(pendingScene);
            }
            phase = Phase.Update;
            frameCount++;
            // Each frame advances time by a fixed 0.02 seconds, rounded to four decimals, however
            // much real time passes. In Unity, frame length follows the real clock.
            unscaledTime = (float)Math.Round(frameCount * (double)FrameStep, 4);
            // Scaled time is copied straight from unscaled time, so no time scale ever applies
            // here. In Unity, Time.time advances at the rate set by Time.timeScale.
            time = unscaledTime;
            keysDown = keysPending;
            keysPending = new HashSet<KeyCode>();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.enableSent && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    if (CallMessage(mb, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine, null);
                    }
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.enableSent && mb.started && !mb.destroyed)
                {
                    CallMessage(mb, "Update");
                }
            }
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.enableSent && mb.started && !mb.destroyed)
                {
                    CallMessage(mb, "LateUpdate");
                }
            }
            phase = Phase.EndOfFrame;
            RunCoroutines(true);
            try
            {
                OnFrame?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            phase = Phase.Idle;
            keysDown = new HashSet<KeyCode>();
            if (pendingScene >= 0)
            {
                LoadSceneNow(pendingScene);
            }
        }

        /// <summary>
        /// Destroys every object (kept ones too), stops all coroutines and Invokes, sets time to 0,
        /// re-reads the PlayerPrefs file, re-seeds Random and switches Debug logging back on.
        /// Registered scene builders stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
            {
                DestroyNow(go);
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            keysPending.Clear();
            keysDown.Clear();
            deferDepth = 0;
            phase = Phase.Idle;
            pendingScene = -1;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            activeScene = new Scene("", -1);
            QuitRequested = false;
            quitSent = false;
            PlayerPrefs.Reload();
            Random.Reseed();
            Debug.ResetLogger();
        }

        /// <summary>True while the key is down this frame.</summary>
        internal static bool KeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>Application.Quit: sends OnApplicationQuit once to active objects and records the request.</summary>
        internal static void RequestQuit()
        {
            // The request only sets a flag and sends OnApplicationQuit once; frames keep running
            // as long as the host steps them. In a Unity player, Application.Quit closes the
            // application.
            QuitRequested = true;
            if (quitSent)
            {
                return;
            }
            quitSent = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    CallMessage(mb, "OnApplicationQuit");
                }
            }
        }

        // ---------------------------------------------------------------- scenes

        /// <summary>The build index of a registered scene name, or -1.</summary>
        internal static int SceneIndex(string name)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> entry in scenes)
            {
                if (entry.Value.Key == name)
                {
                    return entry.Key;
                }
            }
            return -1;
        }

        /// <summary>SceneManager.LoadScene: the load happens when the current frame ends.</summary>
        internal static void RequestScene(int index)
        {
            if (!scenes.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = index;
        }

        private static void LoadSceneNow(int index)
        {
            pendingScene = -1;
            if (!scenes.TryGetValue(index, out KeyValuePair<string, Action> entry))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keptOnLoad)
                {
                    DestroyNow(go);
                }
            }
            activeScene = new Scene(entry.Key, index);
            BeginDeferred();
            try
            {
                entry.Value?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                EndDeferred();
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    CallMessage(mb, "OnLevelWasLoaded", index);
                }
            }
        }

        // ---------------------------------------------------------------- objects

        /// <summary>Adds a root object at the end of the hierarchy.</summary>
        internal static void RegisterRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        /// <summary>Removes an object from the roots (it got a parent or was destroyed).</summary>
        internal static void UnregisterRoot(GameObject go)
        {
            roots.Remove(go);
        }

        /// <summary>Moves a root object among the roots.</summary>
        internal static void SetRootIndex(GameObject go, int index)
        {
            roots.Remove(go);
            roots.Insert(Mathf.Clamp(index, 0, roots.Count), go);
        }

        /// <summary>Every live object, depth first from the roots.</summary>
        internal static List<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray())
            {
                AddTree(go, list);
            }
            return list;
        }

        private static void AddTree(GameObject go, List<GameObject> list)
        {
            if (go.destroyed)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                AddTree(child.gameObject, list);
            }
        }

        /// <summary>Objects of the type on active GameObjects (FindObjectsOfType).</summary>
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>While deferred (a scene builder or Instantiate runs), no messages are sent.</summary>
        internal static void BeginDeferred()
        {
            deferDepth++;
        }

        /// <summary>Ends a deferred block; then Awake/OnEnable go to every object that needs them.</summary>
        internal static void EndDeferred()
        {
            deferDepth--;
            if (deferDepth == 0)
            {
                foreach (GameObject go in roots.ToArray())
                {
                    RefreshTree(go);
                }
            }
        }

        /// <summary>A component was attached: track it and send Awake/OnEnable if the object is active.</summary>
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                RefreshBehaviour(mb);
            }
        }

        /// <summary>Brings every behaviour of the subtree in line with its active state.</summary>
        internal static void RefreshTree(GameObject go)
        {
            if (deferDepth > 0 || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    RefreshBehaviour(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        /// <summary>Sends Awake, OnEnable or OnDisable as the behaviour's state needs; stops coroutines when inactive.</summary>
        internal static void RefreshBehaviour(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || deferDepth > 0 || mb.destroyed || mb.gameObject == null)
            {
                return;
            }
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
                if (mb.destroyed)
                {
                    return;
                }
                active = mb.gameObject.activeInHierarchy;
            }
            bool shouldEnable = active && mb.enabled;
            if (shouldEnable && !mb.enableSent)
            {
                mb.enableSent = true;
                CallMessage(mb, "OnEnable");
            }
            else if (!shouldEnable && mb.enableSent)
            {
                mb.enableSent = false;
                CallMessage(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy)
            {
                StopCoroutines(mb, c => true);
            }
        }

        /// <summary>Object.Destroy: at the end of the frame, or after t seconds.</summary>
        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, time + t));
        }

        /// <summary>Destroys at once: OnDisable and OnDestroy, coroutines and Invokes stopped, detached.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                AddTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.enableSent)
                        {
                            mb.enableSent = false;
                            CallMessage(mb, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        EndComponent(c);
                    }
                    g.destroyed = true;
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb && mb.enableSent)
                {
                    mb.enableSent = false;
                    CallMessage(mb, "OnDisable");
                }
                EndComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void EndComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
                if (mb.awoken)
                {
                    CallMessage(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---------------------------------------------------------------- messages

        /// <summary>Finds an instance method by name (any access, here or in a base class) taking argCount arguments (-1: any).</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && (argCount < 0 || m.GetParameters().Length == argCount))
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message if the behaviour has it; exceptions are logged, as Unity does.</summary>
        internal static object CallMessage(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, args.Length);
            if (method == null && args.Length > 0)
            {
                method = FindMethod(mb.GetType(), name, 0);
                args = new object[0];
            }
            return method == null ? null : Call(mb, method, args);
        }

        /// <summary>Calls the named method (Invoke, StartCoroutine by name); logs an error when it is missing.</summary>
        internal static object CallMethod(MonoBehaviour mb, string name, object[] args, bool logMissing)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, args.Length);
            if (method == null)
            {
                if (logMissing)
                {
                    Debug.LogError("Trying to call method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                }
                return null;
            }
            return Call(mb, method, args);
        }

        private static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        /// <summary>GameObject.SendMessage: the named method on every MonoBehaviour of the object.</summary>
        internal static void SendMessage(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    MethodInfo method = (value != null ? FindMethod(mb.GetType(), name, 1) : null) ?? FindMethod(mb.GetType(), name, 0);
                    if (method != null)
                    {
                        received = true;
                        Call(mb, method, method.GetParameters().Length == 1 ? new[] { value } : new object[0]);
                    }
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // ---------------------------------------------------------------- invokes and timers

        /// <summary>MonoBehaviour.Invoke / InvokeRepeating (repeatRate &lt; 0: once).</summary>
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeatRate)
        {
            invokes.Add(new InvokeEntry { Owner = mb, Method = method, Next = time + delay, Rate = repeatRate });
        }

        /// <summary>Runs an action after delay simulated seconds, unless the owner is destroyed first.</summary>
        internal static void AddTimer(Component owner, float delay, Action action)
        {
            invokes.Add(new InvokeEntry { Owner = owner as MonoBehaviour, Action = action, Next = time + delay, Rate = -1f });
        }

        /// <summary>CancelInvoke (method null: all of the behaviour).</summary>
        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.Owner == (object)mb && entry.Action == null && (method == null || entry.Method == method))
                {
                    entry.Cancelled = true;
                    invokes.Remove(entry);
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.Cancelled || entry.Next > time + 0.0001f)
                {
                    continue;
                }
                if (!ReferenceEquals(entry.Owner, null) && entry.Owner.destroyed)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (entry.Rate > 0f)
                {
                    entry.Next += entry.Rate;
                }
                else
                {
                    invokes.Remove(entry);
                }
                if (entry.Action != null)
                {
                    try
                    {
                        entry.Action();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                else
                {
                    CallMethod(entry.Owner, entry.Method, new object[0], true);
                }
            }
        }

        // ---------------------------------------------------------------- coroutines

        /// <summary>Starts a coroutine and runs it up to its first yield.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine, methodName);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Stops the behaviour's coroutines that match.</summary>
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)mb && match(co))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    Finish(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = yielded;
                co.resumeFrame = frameCount + 1;
                if (yielded is WaitForSeconds seconds)
                {
                    co.resumeAt = time + seconds.seconds;
                }
                else if (yielded is WaitForEndOfFrame && phase == Phase.Update)
                {
                    co.resumeFrame = frameCount;
                }
                return;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object wait = co.wait;
            if (wait is WaitForEndOfFrame != endOfFrame || frameCount < co.resumeFrame)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return time + 0.0001f >= co.resumeAt;
            }
            if (wait is Coroutine other)
            {
                return other.done;
            }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
            // A coroutine waiting for another one that ended in this pass resumes in the same frame.
            bool resumed = true;
            while (resumed)
            {
                resumed = false;
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (!co.done && co.wait is Coroutine other && other.done && frameCount >= co.resumeFrame)
                    {
                        resumed = true;
                        Advance(co);
                    }
                }
            }
        }
    }
}
