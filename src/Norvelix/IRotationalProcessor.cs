/*
 * Set up with a puzzle checker, a progress checker and an entity, then handles a
 * RotateOnSwipeUnit's rotation deltas and the end of its rotation.
 */
using UnityEngine;


namespace Norvelix
{
    public interface IRotationalProcessor
    {
        void Setup(IPuzzleChecker puzzleChecker, IPuzzleProgressChecker progressChecker, PuzzleEntity puzzleEntity);
        void ProcessRotating(RotateOnSwipeUnit unit, float deltaRotation);
        void ProcessEndRotate(RotateOnSwipeUnit unit);
    }
}
