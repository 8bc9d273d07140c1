// Stand-in for the Unity engine (UnityEngine): plain, called members only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the values a coroutine yields to wait.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine: its stack of nested enumerators and what it waits for. Yielding one waits for it to end.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        /// <summary>The behaviour that started it.</summary>
        internal readonly MonoBehaviour owner;

        /// <summary>The method name when started by name.</summary>
        internal readonly string methodName;

        /// <summary>The enumerator passed to StartCoroutine.</summary>
        internal readonly IEnumerator routine;

        /// <summary>The running enumerator and the ones it waits on.</summary>
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        /// <summary>What the coroutine yielded last.</summary>
        internal object wait;

        /// <summary>The first frame it may resume in.</summary>
        internal int resumeFrame;

        /// <summary>The time it may resume at (WaitForSeconds).</summary>
        internal float resumeAt;

        /// <summary>Ended or stopped.</summary>
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        /// <summary>True when this coroutine was started with that enumerator.</summary>
        internal bool Runs(IEnumerator e)
        {
            return ReferenceEquals(routine, e);
        }
    }

    /// <summary>Waits that many seconds of scaled simulated time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        /// <summary>The seconds to wait.</summary>
        internal readonly float seconds;

        /// <summary>Waits that many seconds.</summary>
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Waits for the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
