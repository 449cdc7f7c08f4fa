// Stands in for the Unity engine: Time, coroutines and yield instructions, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaled;
        internal static float s_dt, s_udt;
        internal static bool s_inFixed;
        static float s_timeScale = 1f;

        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time, where Unity gives Time.fixedTime
        /// there.
        /// </summary>
        public static float time => (float)s_time;
        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_dt;
        public static float unscaledDeltaTime => s_udt;
        // Simulated: the sum of unscaled frame times.
        public static float realtimeSinceStartup => (float)s_unscaled;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => s_timeScale > 0 ? fixedDeltaTime / s_timeScale : fixedDeltaTime;
        public static float timeScale { get => s_timeScale; set => s_timeScale = Math.Max(0, value); }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float frame)
        {
            s_udt = frame;
            s_dt = frame * s_timeScale;
            s_time += s_dt;
            s_unscaled += frame;
            frameCount++;
        }

        internal static void Reset()
        {
            s_time = s_unscaled = 0; s_dt = s_udt = 0; s_timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal float m_resumeAt;
        internal int m_frame;
        internal bool m_done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // Runs nested in the coroutine: MoveNext answers keepWaiting each frame.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => !m_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => m_predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_wait;
        float m_until = -1;
        public WaitForSecondsRealtime(float time) { m_wait = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0) m_until = Time.realtimeSinceStartup + m_wait;
                if (Time.realtimeSinceStartup < m_until - 1e-5f) return true;
                m_until = -1;
                return false;
            }
        }
    }

    // Completes by itself after a few frames; a scene load stops at 0.9 until allowSceneActivation.
    public class AsyncOperation : YieldInstruction
    {
        internal float m_progress;
        bool m_done;
        internal int m_frames = 1;

        public bool isDone => m_done;
        public float progress => m_progress;
        public bool allowSceneActivation { get; set; } = true;

        internal AsyncOperation() { Engine.Track(this); }

        internal virtual void Tick()
        {
            if (m_done) return;
            // An operation finishes on its m_frames-th Tick, one Tick per frame. Until then its
            // progress rises by 0.3 a tick, up to 0.9, instead of following real loading work as
            // in Unity.
            if (--m_frames <= 0) Finish();
            else m_progress = Math.Min(0.9f, m_progress + 0.3f);
        }

        internal virtual void Finish()
        {
            if (m_done) return;
            m_done = true;
            m_progress = 1;
        }
    }
}
