/*
 * Jigsaw piece set up with its PuzzleJigsaw and a flag for locking on headstart.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzleJigsawUnit
    {
        void Setup(PuzzleJigsaw processor, bool shouldLockIfHeadstart);
    }
}
