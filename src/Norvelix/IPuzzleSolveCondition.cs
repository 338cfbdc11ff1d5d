/*
 * Solve condition an IPuzzleChecker can hold; it reports whether it is solved and can be set to
 * solved.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzleSolveCondition
    {
        bool HasSolved();
        void SetSolved();
    }
}
