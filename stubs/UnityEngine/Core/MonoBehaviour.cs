// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines, Invoke and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invokes = new List<Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var r = Engine.Call(this, methodName, value) as IEnumerator;
            return StartCoroutine(r);
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, at = Time.timeAsDouble + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

    }

    internal sealed class Invocation { public string method; public double at; public float rate; }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waiting;
        internal int frame;
        internal double until;
        internal void Stop() { done = true; owner.coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>
    /// Only isDone is offered here; Unity's AsyncOperation also reports progress and raises a
    /// completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action work;
        internal int readyFrame;
        bool finished;
        public bool isDone { get { return finished; } }
        internal AsyncOperation Schedule(Action work)
        {
            this.work = work;
            readyFrame = Time.frameCount + 1;
            Engine.operations.Add(this);
            return this;
        }
        internal bool TryFinish()
        {
            if (Time.frameCount < readyFrame) return false;
            try { work?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            finished = true;
            return true;
        }
    }
}
