// Stands in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent with 0 or 1 argument).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added while a scene or prefab is being built stand for the Inspector's persistent ones: Instantiate
    // copies them (pointed at the clone) and RemoveAllListeners keeps them. Those added by running code are not copied.
    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> m_persistent = new List<Delegate>();
        [NonSerialized] List<Delegate> m_runtime;
        List<Delegate> Runtime => m_runtime ?? (m_runtime = new List<Delegate>());
        protected void Add(Delegate d) { if (d != null) (Engine.Building ? m_persistent : Runtime).Add(d); }
        protected void Remove(Delegate d) => Runtime.RemoveAll(x => x.Equals(d));
        public void RemoveAllListeners() => Runtime.Clear();
        protected void Send(Action<Delegate> call)
        {
            foreach (var d in m_persistent.ToArray()) call(d);
            foreach (var d in Runtime.ToArray()) call(d);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Send(d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Send(d => ((UnityAction<T0>)d)(arg0));
    }
}
