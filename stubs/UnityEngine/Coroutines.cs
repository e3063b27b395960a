// Stand-in for the engine's coroutine scheduler and yield instructions. A coroutine runs to its
// first yield at once; then `yield return null` (or any other value) resumes it on the next frame,
// WaitForSeconds(x) once x seconds of game time have passed, WaitForEndOfFrame at the end of the
// current frame, a CustomYieldInstruction (WWW) once keepWaiting is false, an AsyncOperation once it
// is done. Coroutines of a destroyed or deactivated object stop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>The handle StartCoroutine returns.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutine()
        {
        }
    }

    /// <summary>
    /// Only isDone is kept; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event, none of which exist in this stub.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }
    }

    /// <summary>A yield instruction that holds the coroutine while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    internal static class Coroutines
    {
        private enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Custom,
            Async
        }

        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public Wait Kind;
            public int Frame;
            public double ResumeAt;
            public object Instruction;
            public bool Done;
        }

        private static readonly List<Routine> s_Routines = new List<Routine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
        {
            if (body == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }

            if (!OwnerActive(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }

            var r = new Routine { Owner = owner, Body = body };
            s_Routines.Add(r);
            Advance(r);
            // The handle is a new empty object with no link to the routine, so a caller that
            // yields it waits one frame here, unlike Unity, where it waits until that coroutine
            // ends.
            return new Coroutine();
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator body)
        {
            foreach (var r in s_Routines.ToArray())
                if (ReferenceEquals(r.Owner, owner) && ReferenceEquals(r.Body, body)) Finish(r);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var r in s_Routines.ToArray())
                if (ReferenceEquals(r.Owner, owner)) Finish(r);
        }

        /// <summary>Stops the coroutines whose object is destroyed, no longer live or inactive.</summary>
        internal static void StopInactive()
        {
            foreach (var r in s_Routines.ToArray())
                if (!OwnerActive(r.Owner)) Finish(r);
        }

        internal static void Clear()
        {
            foreach (var r in s_Routines) r.Done = true;
            s_Routines.Clear();
        }

        internal static void RunFrame()
        {
            foreach (var r in s_Routines.ToArray())
            {
                if (r.Done) continue;
                if (!OwnerActive(r.Owner))
                {
                    Finish(r);
                    continue;
                }

                if (r.Kind == Wait.EndOfFrame || Time.s_FrameCount <= r.Frame) continue;
                bool ready;
                switch (r.Kind)
                {
                    case Wait.Seconds:
                        ready = Time.s_Clock + 1e-5 >= r.ResumeAt;
                        break;
                    case Wait.Custom:
                        ready = !((CustomYieldInstruction)r.Instruction).keepWaiting;
                        break;
                    case Wait.Async:
                        ready = ((AsyncOperation)r.Instruction).isDone;
                        break;
                    default:
                        ready = true;
                        break;
                }

                if (ready) Advance(r);
            }
        }

        internal static void RunEndOfFrame()
        {
            foreach (var r in s_Routines.ToArray())
            {
                if (r.Done || r.Kind != Wait.EndOfFrame || r.Frame > Time.s_FrameCount) continue;
                if (!OwnerActive(r.Owner))
                {
                    Finish(r);
                    continue;
                }

                Advance(r);
            }
        }

        private static bool OwnerActive(MonoBehaviour owner)
        {
            return !Object.IsNull(owner) && owner.m_GameObject.IsLive && owner.m_GameObject.activeInHierarchy;
        }

        private static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.Body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }

            if (r.Done) return;
            if (!more)
            {
                Finish(r);
                return;
            }

            object y = r.Body.Current;
            r.Instruction = y;
            r.Frame = Time.s_FrameCount;
            if (y is WaitForSeconds)
            {
                r.Kind = Wait.Seconds;
                r.ResumeAt = Time.s_Clock + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                r.Kind = Wait.EndOfFrame;
                if (!Engine.s_BeforeEndOfFrame) r.Frame = Time.s_FrameCount + 1;
            }
            else if (y is CustomYieldInstruction)
            {
                r.Kind = Wait.Custom;
            }
            else if (y is AsyncOperation)
            {
                r.Kind = Wait.Async;
            }
            else
            {
                // A yielded Coroutine or IEnumerator lands here and only waits one frame, whereas
                // Unity runs the nested routine and resumes once it finishes.
                r.Kind = Wait.NextFrame;
            }
        }

        private static void Finish(Routine r)
        {
            r.Done = true;
            s_Routines.Remove(r);
        }
    }
}
