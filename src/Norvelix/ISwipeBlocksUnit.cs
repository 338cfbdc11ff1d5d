/*
 * Block set up from a PuzzleEntity; it exposes its RectTransform and candidate position, swipes
 * there by flag, and can be reset.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISwipeBlocksUnit
    {
        void Setup(PuzzleEntity puzzleEntity);
        RectTransform GetRectTransform();
        Vector2 GetCandidatePos();
        void SwipeToCandidatePos(bool flag);
        bool IsSwiping();
        void ResetBlocksUnit();
    }
}
