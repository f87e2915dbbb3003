// Stands in for the Unity engine: MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the scripts. The engine calls their messages (Awake, OnEnable, Start, Update,
    /// OnDisable, OnDestroy, OnLevelWasLoaded, OnApplicationPause, OnApplicationQuit) by name,
    /// public or private, as Host describes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(this, methodName, Time.time + time)); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return Host.StartRoutine(this, Host.Call(this, methodName) as IEnumerator, methodName); }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in Host.coroutines)
            {
                if (ReferenceEquals(co.owner, this) && co.name == methodName)
                {
                    co.done = true;
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A running coroutine. Yields: null or anything else waits a frame, WaitForSeconds waits
    /// game time, a Coroutine waits for it to end, an IEnumerator runs nested.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal bool done;
        internal int frame;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private Coroutine waitFor;
        private float until;

        internal bool Ready { get { return (waitFor is null || waitFor.done) && Time.time >= until; } }

        internal void Step()
        {
            frame = Host.frameCount;
            waitFor = null;
            while (stack.Count > 0 && !done)
            {
                var routine = stack.Peek();
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Host.LogException(e);
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                var current = routine.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    until = Time.time + wait.seconds;
                }
                waitFor = current as Coroutine;
                return;
            }
            done = true;
        }
    }
}
