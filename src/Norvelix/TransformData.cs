using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Saved placement of an image: anchored position, z rotation in degrees and x/y scale. A new
    /// one is at the origin, unrotated, at scale 1.
    /// </summary>
    [System.Serializable]
    public class TransformData
    {
        public Vec2 m_pos;
        public float m_rotation;
        public Vec2 m_scale = new Vec2(1f, 1f);
    }
}
