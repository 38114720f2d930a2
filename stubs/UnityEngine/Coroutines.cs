// Stand-in for UnityEngine (coroutines): YieldInstruction, Coroutine, WaitForSeconds & co.,
// AsyncOperation, and the scheduler that resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Scheduler.Phase m_Phase;
        internal float m_ResumeAt;
        internal int m_Frame;
        internal long m_FixedStep;
        internal AsyncOperation m_Async;
        internal bool m_Done;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// A handler added after Complete has already run is never called in this stub, whereas
        /// Unity calls a handler registered on an already finished operation at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }

    /// <summary>Runs coroutines: the first step at once, later steps in the frame phase they wait for.</summary>
    internal static class Scheduler
    {
        internal enum Phase { Frame, Fixed, EndOfFrame, Child }

        static readonly List<Coroutine> s_All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            s_All.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { Finish(c); return; }
                var top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(c);
                    return;
                }
                if (c.m_Done) return;
                if (!moved) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                c.m_Frame = Time.frameCount;
                c.m_ResumeAt = float.NegativeInfinity;
                c.m_Async = null;
                c.m_Phase = Phase.Frame;
                switch (y)
                {
                    case WaitForSeconds w:
                        c.m_ResumeAt = Time.time + w.m_Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.m_Phase = Phase.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        c.m_Phase = Phase.Fixed;
                        c.m_FixedStep = Time.s_InFixedStep ? Time.s_FixedStepCount - 1 : Time.s_FixedStepCount;
                        return;
                    case Coroutine child:
                        if (child.m_Done) continue;
                        c.m_Phase = Phase.Child;
                        child.m_Waiters.Add(c);
                        return;
                    case AsyncOperation op:
                        c.m_Async = op;
                        return;
                    case IEnumerator nested:
                        c.m_Stack.Push(nested);
                        continue;
                    default: // null and any other value: next frame
                        return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_All.Remove(c);
            foreach (var w in c.m_Waiters.ToArray())
                if (!w.m_Done && w.m_Phase == Phase.Child) Step(w);
            c.m_Waiters.Clear();
        }

        internal static void Resume(Phase phase)
        {
            foreach (var c in s_All.ToArray())
            {
                if (c.m_Done || c.m_Phase != phase) continue;
                if (c.m_Owner.m_Destroyed) { Stop(c); continue; }
                switch (phase)
                {
                    case Phase.Frame:
                        if (c.m_Frame == Time.frameCount || Time.time < c.m_ResumeAt) continue;
                        if (c.m_Async != null && !c.m_Async.isDone) continue;
                        break;
                    case Phase.Fixed:
                        if (Time.s_FixedStepCount <= c.m_FixedStep) continue;
                        break;
                }
                Step(c);
            }
        }

        internal static void Stop(Coroutine c)
        {
            c.m_Done = true;
            s_All.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in s_All.ToArray())
                if (ReferenceEquals(c.m_Owner, owner)) Stop(c);
        }

        internal static void Clear() => s_All.Clear();
    }
}
