// Stand-in for the Unity engine: coroutines and what they wait on (null, WaitForSeconds, WaitForEndOfFrame, nested routines, asynchronous operations).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Of Unity's waits only WaitForSeconds and WaitForEndOfFrame exist here; WaitUntil, WaitWhile,
    /// WaitForSecondsRealtime and WaitForFixedUpdate do not.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Fixed at true here, so waiting on any operation ends at once, whereas Unity reports
        /// whether the load has actually finished.
        /// </summary>
        public virtual bool isDone
        {
            get { return true; }
        }

        public virtual float progress
        {
            get { return isDone ? 1f : 0f; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset
        {
            get { return loaded; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private int suspendedFrame;
        private float suspendedTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
                return false;
            switch (waitingOn)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds wait:
                    return !endOfFrame && Time.time - suspendedTime >= wait.seconds - 1e-4f;
                case Coroutine other:
                    return !endOfFrame && other.done;
                case AsyncOperation operation:
                    return !endOfFrame && operation.isDone;
                case WWW www:
                    return !endOfFrame && www.isDone;
                default:
                    return !endOfFrame && Time.frameCount > suspendedFrame;
            }
        }

        // Runs the routine until its next yield, stepping into nested routines.
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.Report(e);
                    done = true;
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = top.Current;
                suspendedFrame = Time.frameCount;
                suspendedTime = Time.time;
                return;
            }
            done = true;
        }
    }
}
