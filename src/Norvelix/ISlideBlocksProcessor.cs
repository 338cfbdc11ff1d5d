/*
 * Set up with a PuzzleEntity, then drives a slide-blocks swipe for one unit through start, swiping
 * and end calls.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISlideBlocksProcessor
    {
        void Setup(PuzzleEntity puzzleEnt);
        void StartSwipeUnit(SwipeMovement swipeMov, ISlideBlocksUnit unit);
        void SwipingUnit(SwipeMovement swipeMov);
        void EndSwipeUnit();
    }
}
