// Plain stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent).
// Only runtime listeners (added by code) exist here; they live in a plain field, so copying an
// object does not copy them, as with the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Shared listener list: the listeners of one Invoke are those added before it.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> m_listeners;

        protected void AddDelegate(Delegate call)
        {
            if (null == call)
            {
                return;
            }
            if (null == m_listeners)
            {
                m_listeners = new List<Delegate>();
            }
            m_listeners.Add(call);
        }

        /// <summary>Removes every registration of the call.</summary>
        protected void RemoveDelegate(Delegate call)
        {
            if (null == m_listeners || null == call)
            {
                return;
            }
            m_listeners.RemoveAll(d => d.Equals(call));
        }

        /// <summary>A copy, so listeners may add or remove listeners while being called.</summary>
        protected Delegate[] Snapshot()
        {
            return null == m_listeners ? Array.Empty<Delegate>() : m_listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            if (null != m_listeners)
            {
                m_listeners.Clear();
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
