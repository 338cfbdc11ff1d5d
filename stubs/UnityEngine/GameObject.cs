// A plain stand-in for the Unity engine: the scene object that holds components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A node of the scene. Its transform is always a RectTransform, created with it and first in
    /// its component list. A new object is active and sits at the scene root.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private readonly RectTransform m_transform;
        private bool m_activeSelf = true;
        internal bool m_isAsset;        // part of a registered prefab: never awoken or updated
        internal bool m_building;       // being filled in by Instantiate: no life-cycle calls yet
        internal bool m_dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (register)
                EngineHost.Register(this);
        }

        public Transform transform { get { return m_transform; } }

        public bool activeSelf { get { return m_activeSelf; } }

        /// <summary>Active itself and under active parents. Prefab assets are never active in a hierarchy.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (m_isAsset || !m_activeSelf)
                    return false;
                Transform parent = m_transform.m_parent;
                return (object)parent == null || parent.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            EngineHost.Refresh(this);
        }

        internal void SetActiveQuietly(bool value) { m_activeSelf = value; }

        #region Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds what [RequireComponent] names first. Awake and OnEnable run at once when
        /// the object is active in the hierarchy.</summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return m_transform;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
                }
            }
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true)
                && m_components.Any(c => c.GetType() == componentType))
            {
                Debug.LogWarning("Can't add " + componentType.Name + " to " + name + ": it allows only one.");
                return null;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            EngineHost.Sync(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            EngineHost.Register(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T found)
                    return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            CollectInChildren(includeInactive, result);
            return result.ToArray();
        }

        private void CollectInChildren<T>(bool includeInactive, List<T> result)
        {
            if (includeInactive || activeInHierarchy)
                result.AddRange(GetComponents<T>());
            foreach (Transform child in m_transform.m_children)
                child.m_gameObject.CollectInChildren(includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; (object)t != null; t = t.m_parent)
            {
                T found = t.m_gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
        #endregion

        /// <summary>This object and all below it, parents before children.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                foreach (GameObject go in child.m_gameObject.Tree())
                    yield return go;
            }
        }
    }
}
