using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Size and overlap helpers on RectTransform. Overlap is measured in the anchored positions of
    /// rects that share a parent.
    /// </summary>
    public static class RectTransformExtensions
    {
        /// <summary>
        /// Sets the rect's width and height.
        /// </summary>
        public static void SetSize(this RectTransform rectTransform, Vector2 size)
        {
            rectTransform.sizeDelta = size;
        }

        /// <summary>
        /// The rect's width and height, before scale.
        /// </summary>
        public static Vector2 GetSize(this RectTransform rectTransform)
        {
            return rectTransform.sizeDelta;
        }

        /// <summary>
        /// True when this rect, moved to candidatePos, would overlap other where it stands now.
        /// Scale counts; rects that only touch along an edge do not overlap, so blocks can sit side
        /// by side.
        /// </summary>
        public static bool WillIntersect(this RectTransform rectTransform, RectTransform other, Vector2 candidatePos)
        {
            Vector2 min;
            Vector2 max;
            GetBounds(rectTransform, candidatePos, out min, out max);

            Vector2 otherMin;
            Vector2 otherMax;
            GetBounds(other, other.anchoredPosition, out otherMin, out otherMax);

            return min.x < otherMax.x && otherMin.x < max.x &&
                min.y < otherMax.y && otherMin.y < max.y;
        }

        /// <summary>
        /// Corners of the scaled rect centred on pos (the pivot is the rect's centre).
        /// </summary>
        private static void GetBounds(RectTransform rectTransform, Vector2 pos, out Vector2 min, out Vector2 max)
        {
            Vector2 size = rectTransform.GetSize();
            Vector3 scale = rectTransform.localScale;
            float halfWidth = Mathf.Abs(size.x * scale.x) * 0.5f;
            float halfHeight = Mathf.Abs(size.y * scale.y) * 0.5f;

            min = new Vector2(pos.x - halfWidth, pos.y - halfHeight);
            max = new Vector2(pos.x + halfWidth, pos.y + halfHeight);
        }
    }
}
