/*
 * Builds a puzzle for a PuzzleEntity, lets its PuzzleGeneratorData be read or replaced, and offers
 * init-complete, update and busy hooks.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzleGenerator
    {
        PuzzleGeneratorData GetPuzzleGeneratorData();
        void SetPuzzleGeneratorData(PuzzleGeneratorData data);
        void Init(PuzzleEntity puzzleEntity);
        void OnDoneInitAll();
        void UpdatePuzzleGenerator();
        bool IsBusy();
    }
}
