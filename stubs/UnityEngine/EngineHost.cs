// A plain stand-in for the Unity engine: the player loop, driven by the host (tests, example).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's life cycle. A component gets Awake (then OnEnable if enabled) when it first
    /// is in an active hierarchy; Start once before its first Update; Update every frame while
    /// active and enabled; OnDisable when it leaves that state; OnDestroy when destroyed after
    /// having been awake. Exceptions thrown by these messages reach the caller.
    /// </summary>
    public static class EngineHost
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Component> s_components = new List<Component>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();
        private static readonly List<Action> s_nextFrame = new List<Action>();
        private static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo> s_messages = new ConcurrentDictionary<(Type, string), MethodInfo>();

        #region Host API
        /// <summary>One frame: pending Starts, Updates, end-of-frame destroys, then the tweens.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Action[] answers = s_nextFrame.ToArray();
            s_nextFrame.Clear();
            foreach (Action answer in answers)
                answer();
            Component[] components = s_components.ToArray();
            foreach (Component c in components)
            {
                if (!c.m_started && IsRunning(c))
                {
                    c.m_started = true;
                    Send(c, "Start");
                }
            }
            foreach (Component c in components)
            {
                if (c.m_started && IsRunning(c))
                    Send(c, "Update");
            }
            while (s_pendingDestroy.Count > 0)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object obj in batch)
                    DestroyNow(obj);
            }
            s_objects.RemoveAll(go => go.m_destroyed);
            s_components.RemoveAll(c => c.m_destroyed);
            DG.Tweening.DOTween.Step(deltaTime);
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
                Frame(deltaTime);
        }

        /// <summary>Destroys every object at once (no messages), forgets prefabs, resources and
        /// scenes, kills the tweens and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.Concat(s_prefabs.Values.SelectMany(p => p.Tree())).ToArray())
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                    c.m_destroyed = true;
            }
            s_objects.Clear();
            s_components.Clear();
            s_pendingDestroy.Clear();
            s_nextFrame.Clear();
            s_prefabs.Clear();
            Resources.ClearCache();
            SceneManager.Reset();
            Time.deltaTime = 0f;
            Time.time = 0f;
            DG.Tweening.DOTween.Clear();
        }

        /// <summary>
        /// Makes the tree an asset that Resources.Load(resourcePath) returns: it leaves the scene,
        /// its root is set active, and it is never awoken or updated. Build it under an inactive
        /// root (parent children before adding components) so nothing in it wakes up first.
        /// </summary>
        public static void RegisterPrefab(string resourcePath, GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                go.m_isAsset = true;
                s_objects.Remove(go);
                foreach (Component c in go.m_components)
                    s_components.Remove(c);
            }
            Transform parent = root.transform.m_parent;
            if ((object)parent != null)
            {
                parent.m_children.Remove(root.transform);
                root.transform.m_parent = null;
            }
            root.SetActiveQuietly(true);
            Refresh(root);
            s_prefabs[Resources.Normalize(resourcePath)] = root;
        }
        #endregion

        #region Engine side
        /// <summary>Runs the action at the start of the next frame, as a service answering later.</summary>
        internal static void NextFrame(Action action)
        {
            s_nextFrame.Add(action);
        }

        internal static GameObject FindPrefab(string path)
        {
            s_prefabs.TryGetValue(path, out GameObject prefab);
            return prefab;
        }

        internal static IEnumerable<KeyValuePair<string, GameObject>> Prefabs { get { return s_prefabs; } }

        internal static void Register(GameObject go)
        {
            if (!go.m_isAsset)
                s_objects.Add(go);
        }

        internal static void Register(Component c)
        {
            if (!(c is Transform) && !c.m_gameObject.m_isAsset)
                s_components.Add(c);
        }

        private static bool IsRunning(Component c)
        {
            return !c.m_destroyed && c.m_awoken && c.m_gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        /// <summary>Brings every component of the tree in line with its active state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.m_building || go.m_destroyed)
                return;
            foreach (Component c in go.m_components.ToArray())
                Sync(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                Refresh(child.gameObject);
        }

        /// <summary>Calls Awake, OnEnable or OnDisable as the component's state now asks.</summary>
        internal static void Sync(Component c)
        {
            GameObject go = c.m_gameObject;
            if (c.m_destroyed || c is Transform || (object)go == null || go.m_building)
                return;
            if (go.activeInHierarchy && !c.m_awoken)
            {
                c.m_awoken = true;
                Send(c, "Awake");
            }
            bool enable = !c.m_destroyed && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
            if (enable != c.m_onEnabled)
            {
                c.m_onEnabled = enable;
                Send(c, enable ? "OnEnable" : "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed || obj.m_pendingDestroy)
                return;
            obj.m_pendingDestroy = true;
            s_pendingDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject go)
            {
                Transform parent = go.transform.m_parent;
                if ((object)parent != null)
                    parent.m_children.Remove(go.transform);
                GameObject[] tree = go.Tree().ToArray();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                        Disable(c);
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                        Kill(c);
                    g.m_destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("A Transform can't be destroyed; destroy its GameObject.");
            }
            else if (obj is Component component)
            {
                Disable(component);
                Kill(component);
                component.m_gameObject.m_components.Remove(component);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void Disable(Component c)
        {
            if (c.m_onEnabled)
            {
                c.m_onEnabled = false;
                Send(c, "OnDisable");
            }
        }

        private static void Kill(Component c)
        {
            if (c.m_awoken && !c.m_destroyed)
                Send(c, "OnDestroy");
            c.m_destroyed = true;
        }

        /// <summary>Calls a parameterless message method, public or private, declared anywhere up
        /// to the engine's own classes.</summary>
        private static void Send(Component c, string message)
        {
            MethodInfo method = s_messages.GetOrAdd((c.GetType(), message), key =>
            {
                for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(key.Item2, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m != null)
                        return m;
                }
                return null;
            });
            if (method == null)
                return;
            try
            {
                method.Invoke(c, null);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
        #endregion
    }
}
