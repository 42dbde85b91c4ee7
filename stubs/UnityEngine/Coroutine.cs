// Stand-in for Unity's coroutines and yield instructions: a coroutine runs to its first yield when started,
// then EngineLoop resumes it when what it yielded is satisfied.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Frame, EndOfFrame }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal bool finished;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Phase phase;
        int readyFrame;
        float readyTime;
        CustomYieldInstruction custom;
        Coroutine awaited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
        }

        internal bool IsReady(Phase now)
        {
            if (finished || now != phase) return false;
            if (Time.frameCount < readyFrame) return false;
            if (Time.time < readyTime) return false;
            if (custom != null && custom.keepWaiting) return false;
            if (awaited != null && !awaited.finished) return false;
            return true;
        }

        internal void Advance()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (finished) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                phase = Phase.Frame;
                readyFrame = Time.frameCount + 1;
                readyTime = 0f;
                custom = null;
                awaited = null;
                if (y is CustomYieldInstruction) { custom = (CustomYieldInstruction)y; readyFrame = Time.frameCount; }
                else if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                else if (y is WaitForSeconds) readyTime = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) { phase = Phase.EndOfFrame; readyFrame = Time.frameCount; }
                else if (y is Coroutine) { awaited = (Coroutine)y; readyFrame = Time.frameCount; }
                return;
            }
        }
    }
}
