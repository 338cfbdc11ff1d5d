using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Saved look of an image: shown or hidden, rect size, colour and sprite name. A new one is
    /// visible and white.
    /// </summary>
    [System.Serializable]
    public class RenderData
    {
        public bool m_isVisible = true;
        public Vec2 m_size;
        public Color m_color = new Color(1f, 1f, 1f, 1f);
        public string m_spriteName;
    }
}
