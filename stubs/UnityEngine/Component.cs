// A plain stand-in for the Unity engine: components, behaviours and scripts.
using System;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject. Lookups go through its object.</summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;
        // Life-cycle state kept by EngineHost.
        internal bool m_awoken, m_onEnabled, m_started;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.transform; } }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
    }

    /// <summary>A component that can be switched off; a disabled one gets no OnEnable, Start or Update.</summary>
    public class Behaviour : Component
    {
        [SerializeField] private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                EngineHost.Sync(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    /// <summary>Base of the game's scripts. Awake, OnEnable, Start, Update, OnDisable and OnDestroy
    /// are found by name, public or private, and called by EngineHost.</summary>
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }
}
