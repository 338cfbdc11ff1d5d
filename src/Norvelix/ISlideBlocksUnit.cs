/*
 * Slide-blocks tile set up with its processor and two ints; it exposes its SlideBlocksData, size,
 * sliding and pivot state, and whether it is placed correctly.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISlideBlocksUnit
    {
        void Setup(ISlideBlocksProcessor processor, int r, int c);
        SlideBlocksData GetSlideBlocksData();
        bool IsSliding();
        bool IsPivot();
        void SetSlideTo(SlideBlocksData newPlace);
        bool IsPlacedCorrectly();
        Vector2 GetSize();
        /// <summary>
        /// Also takes the Vector2 position that the slide starts from.
        /// </summary>
        void SetSlideFrom(SlideBlocksData newPlace,Vector2 fromPos);
        void Reset();
        void SetSolved();
    }
}
