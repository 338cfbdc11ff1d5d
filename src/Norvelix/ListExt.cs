using System.Collections.Generic;

namespace ListExtensions
{
    /// <summary>
    /// Comparisons on lists.
    /// </summary>
    public static class ListExt
    {
        /// <summary>
        /// True when both hold the same values in the same order, such as a grid cell {1, 2}
        /// against {1, 2}. Two nulls are equal; a null and a list are not.
        /// </summary>
        public static bool IsEqual(this List<int> list, List<int> other)
        {
            if (null == list || null == other)
            {
                return null == list && null == other;
            }

            if (list.Count != other.Count)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != other[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
