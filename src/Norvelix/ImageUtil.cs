using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// Sets and reads the visible state of one Image and its RectTransform directly, without any
    /// tween.
    /// </summary>
    public class ImageUtil
    {
        private Image m_image;

        public ImageUtil(Image image)
        {
            m_image = image;
        }

        /// <summary>
        /// The width of the image's rect, before scale.
        /// </summary>
        public float GetWidth()
        {
            return m_image.rectTransform.GetSize().x;
        }

        /// <summary>
        /// Sets the anchored position.
        /// </summary>
        public void SetPos(Vector2 pos)
        {
            m_image.rectTransform.anchoredPosition = pos;
        }

        public void SetSize(Vector2 size)
        {
            m_image.rectTransform.SetSize(size);
        }

        /// <summary>
        /// Turns the Image component on or off; the GameObject stays active.
        /// </summary>
        public void SetVisible(bool isVisible)
        {
            m_image.enabled = isVisible;
        }

        public void SetColor(Color color)
        {
            m_image.color = color;
        }

        /// <summary>
        /// Changes only the alpha and keeps the colour.
        /// </summary>
        public void SetAlpha(float alpha)
        {
            Color color = m_image.color;
            color.a = alpha;
            m_image.color = color;
        }

        /// <summary>
        /// Sets the z rotation in degrees; x and y are set to zero.
        /// </summary>
        public void SetRotation(float angle)
        {
            m_image.rectTransform.eulerAngles = new Vector3(0f, 0f, angle);
        }

        /// <summary>
        /// The z rotation in degrees within [0, 360), so -90 reads as 270 and 360 as 0.
        /// </summary>
        public float GetRotation()
        {
            return MathExtensions.ClampAngle(m_image.rectTransform.eulerAngles.z, 0f, 360f);
        }

        /// <summary>
        /// Sets the x and y scale and keeps the z scale.
        /// </summary>
        public void SetScale(Vector2 scale)
        {
            Vector3 localScale = m_image.rectTransform.localScale;
            m_image.rectTransform.localScale = new Vector3(scale.x, scale.y, localScale.z);
        }

        public void SetSprite(Sprite sprite)
        {
            m_image.sprite = sprite;
        }
    }
}
