using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Random index picking and angle wrapping.
    /// </summary>
    public static class MathExtensions
    {
        private static System.Random m_random = new System.Random();

        /// <summary>
        /// Draws count integers from [min, max). With unique, no value repeats, so at most
        /// max - min values come back. An empty range gives an empty list.
        /// </summary>
        public static List<int> GetRandomValue(int min, int max, int count, bool unique)
        {
            List<int> result = new List<int>();
            int range = max - min;
            if (range <= 0 || count <= 0)
            {
                return result;
            }

            if (unique)
            {
                // Partial shuffle of the whole range: the first count entries are the draw.
                List<int> pool = new List<int>(range);
                for (int i = 0; i < range; i++)
                {
                    pool.Add(min + i);
                }

                int take = Mathf.Min(count, range);
                for (int i = 0; i < take; i++)
                {
                    int j = m_random.Next(i, range);
                    int tmp = pool[i];
                    pool[i] = pool[j];
                    pool[j] = tmp;
                    result.Add(pool[i]);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    result.Add(m_random.Next(min, max));
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps angle into [min, max) by whole turns of (max - min). With 0 and 360, 370 gives 10,
        /// -90 gives 270 and 360 gives 0.
        /// </summary>
        public static float ClampAngle(float angle, float min, float max)
        {
            float range = max - min;
            if (range <= 0f)
            {
                return min;
            }

            float wrapped = (angle - min) % range;
            if (wrapped < 0f)
            {
                wrapped += range;
            }

            // A tiny negative remainder can round up to a full turn.
            if (wrapped >= range)
            {
                wrapped -= range;
            }

            return min + wrapped;
        }
    }
}
