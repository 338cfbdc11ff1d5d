/*
 * Receives swipe start, hold and end with a SwipeMovement, and each swiping step also with its
 * Vector2 delta.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISwipeListener
    {
        void OnStartSwipe(SwipeMovement swipeMov);
        void OnSwiping(SwipeMovement swipeMov, Vector2 deltaPos);
        void OnEndSwipe(SwipeMovement swipeMov);
        void OnHoldSwipe(SwipeMovement swipeMov);
    }
}
