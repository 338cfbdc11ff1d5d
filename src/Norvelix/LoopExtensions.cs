using DG.Tweening;
using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Lets a tween take the project's Loop and loop count (LoopData) directly.
    /// </summary>
    public static class LoopExtensions
    {
        /// <summary>
        /// loopCount counts the repeats after the first play, as LoopData does: 0 plays once and 2
        /// plays three times; a negative count loops forever.
        /// </summary>
        public static T SetLoops<T>(this T tween, int loopCount, Loop loopType) where T : Tween
        {
            int plays = loopCount < 0 ? -1 : loopCount + 1;
            return tween.SetLoops(plays, ToLoopType(loopType));
        }

        /// <summary>
        /// Matches by meaning, not by number, so either enum can be reordered.
        /// </summary>
        public static LoopType ToLoopType(this Loop loopType)
        {
            switch (loopType)
            {
                case Loop.Yoyo:
                    return LoopType.Yoyo;
                case Loop.Incremental:
                    return LoopType.Incremental;
                default:
                    return LoopType.Restart;
            }
        }
    }
}
