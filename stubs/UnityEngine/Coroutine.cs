// Stand-in for Unity's coroutine types (Unity is not here): Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
// A coroutine runs at once until its first yield; the engine resumes it after Update (null,
// WaitForSeconds, a nested IEnumerator or Coroutine, an AsyncOperation) or at the end of the frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal void Complete() { progress = 1; isDone = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int minFrame;
        internal double until;
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;

        internal bool Ready => !done && !endOfFrame && (waitFor == null || waitFor.done) && (waitOp == null || waitOp.isDone)
            && Time.frameCount >= minFrame && Engine.Now >= until - 1e-6;

        // Runs until the next yield that waits (nested enumerators run in place).
        internal void Step()
        {
            waitFor = null;
            waitOp = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more = top.MoveNext();
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator e: stack.Push(e); continue;
                    case Coroutine c: if (c.done) continue; waitFor = c; return;
                    case AsyncOperation op: if (op.isDone) continue; waitOp = op; return;
                    case WaitForEndOfFrame: endOfFrame = true; return;
                    case WaitForSeconds w: minFrame = Engine.NextFrame; until = Engine.Base + w.m_Seconds; return;
                    default: minFrame = Engine.NextFrame; until = 0; return;
                }
            }
        }

        void Finish()
        {
            done = true;
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (c.waitFor == this && !c.done) c.Step();
        }
    }
}
