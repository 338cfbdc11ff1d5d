// A plain stand-in for the Unity engine: the base of every engine object.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null and converts to false,
    /// though the reference itself stays valid. Destroy takes effect at the end of the frame.
    /// </summary>
    public class Object
    {
        private static int s_nextInstanceId;
        private readonly int m_instanceId = ++s_nextInstanceId;
        private string m_name = "";
        internal bool m_destroyed;
        internal bool m_pendingDestroy;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID() { return m_instanceId; }

        /// <summary>Copies a GameObject tree, or the tree of a component's object (returning the copy's component).</summary>
        public static Object Instantiate(Object original) { return InstanceCloner.Clone(original); }

        public static T Instantiate<T>(T original) where T : Object { return (T)InstanceCloner.Clone(original); }

        /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
        public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

        /// <summary>Scenes are never unloaded by the stand-in, so this only marks the root object.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null)
                go.m_dontDestroyOnLoad = true;
        }

        private static bool IsAlive(Object o) { return (object)o != null && !o.m_destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null, yNull = (object)y == null;
            if (xNull || yNull)
                return (xNull || x.m_destroyed) && (yNull || y.m_destroyed);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        public override bool Equals(object other)
        {
            if (other == null)
                return !IsAlive(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return m_instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }
}
