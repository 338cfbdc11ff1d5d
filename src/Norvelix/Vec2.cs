using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// A plain serializable pair of floats for saved data and tween points; callers convert it to
    /// and from Vector2 themselves.
    /// </summary>
    [System.Serializable]
    public struct Vec2
    {
        public float m_x;
        public float m_y;

        public Vec2(float x, float y)
        {
            m_x = x;
            m_y = y;
        }

        /// <summary>
        /// Adds component by component, so (1,2) + (3,4) gives (4,6).
        /// </summary>
        public static Vec2 operator +(Vec2 a, Vec2 b)
        {
            return new Vec2(a.m_x + b.m_x, a.m_y + b.m_y);
        }
    }
}
