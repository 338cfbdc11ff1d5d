// A plain stand-in for the Unity engine: the place of an object in the hierarchy and in space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Parent, ordered children and local position, rotation (Euler angles) and scale. World values
    /// are worked out for a flat UI: rotation about z turns child positions; x and y angles are
    /// only added up.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [SerializeField] private Vector3 m_localPosition;
        [SerializeField] private Vector3 m_localEulerAngles;
        [SerializeField] private Vector3 m_localScale = new Vector3(1f, 1f, 1f);
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        #region Hierarchy
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>The object goes last among the new parent's children. With worldPositionStays
        /// its world position, rotation and scale are kept; otherwise its local values.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent))
                return;
            for (Transform t = parent; (object)t != null; t = t.m_parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Can't parent " + name + " under itself or its own child.");
                    return;
                }
            }
            Vector3 worldPos = position, worldEuler = WorldEuler(), worldScale = lossyScale;
            if ((object)m_parent != null)
                m_parent.m_children.Remove(this);
            m_parent = parent;
            if ((object)parent != null)
                parent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                eulerAngles = worldEuler;
                Vector3 ps = (object)parent != null ? parent.lossyScale : new Vector3(1f, 1f, 1f);
                m_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            EngineHost.Refresh(m_gameObject);
        }

        public int childCount { get { return m_children.Count; } }

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException from the list in this stub; the
        /// engine throws a UnityException about the child being out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_children[index]; }

        /// <summary>
        /// A root object always gets 0 here, and SetSiblingIndex does nothing for it, while the
        /// engine orders root objects among the other roots of their scene.
        /// </summary>
        public int GetSiblingIndex() { return (object)m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if ((object)m_parent == null)
                return;
            List<Transform> siblings = m_parent.m_children;
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>Walks the children as they are when the loop starts.</summary>
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
        #endregion

        #region Space
        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_localPosition : m_parent.ToWorld(m_localPosition); }
            set { m_localPosition = (object)m_parent == null ? value : m_parent.ToLocal(value); }
        }

        /// <summary>Read back in [0, 360), like the engine.</summary>
        public Vector3 localEulerAngles
        {
            get { return Normalize(m_localEulerAngles); }
            set { m_localEulerAngles = value; }
        }

        /// <summary>Read back in [0, 360), like the engine.</summary>
        public Vector3 eulerAngles
        {
            get { return Normalize(WorldEuler()); }
            set
            {
                Vector3 p = (object)m_parent == null ? new Vector3(0f, 0f, 0f) : m_parent.WorldEuler();
                m_localEulerAngles = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        /// <summary>
        /// This is internal in the stub, while the engine's lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                if ((object)m_parent == null)
                    return m_localScale;
                Vector3 p = m_parent.lossyScale;
                return new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
            }
        }

        private Vector3 WorldEuler()
        {
            if ((object)m_parent == null)
                return m_localEulerAngles;
            Vector3 p = m_parent.WorldEuler();
            // Angles are added up per axis here. The engine composes rotations as quaternions and
            // turns positions by all three angles, so world values differ from the engine's once x
            // or y rotations are set.
            return new Vector3(p.x + m_localEulerAngles.x, p.y + m_localEulerAngles.y, p.z + m_localEulerAngles.z);
        }

        private Vector3 ToWorld(Vector3 local)
        {
            Vector3 s = lossyScale, o = position;
            float x = local.x * s.x, y = local.y * s.y;
            double a = WorldEuler().z * Math.PI / 180.0;
            float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            return new Vector3(o.x + x * cos - y * sin, o.y + x * sin + y * cos, o.z + local.z * s.z);
        }

        private Vector3 ToLocal(Vector3 world)
        {
            Vector3 s = lossyScale, o = position;
            float x = world.x - o.x, y = world.y - o.y;
            double a = -WorldEuler().z * Math.PI / 180.0;
            float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            return new Vector3(Div(x * cos - y * sin, s.x), Div(x * sin + y * cos, s.y), Div(world.z - o.z, s.z));
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        private static float Wrap(float angle)
        {
            float r = angle % 360f;
            return r < 0f ? r + 360f : r;
        }

        private static Vector3 Normalize(Vector3 e) { return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
        #endregion
    }

    /// <summary>
    /// The transform of every object. Anchors and pivot sit at the parent's centre, so
    /// anchoredPosition is the x and y of localPosition.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_sizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; }
        }
    }
}
