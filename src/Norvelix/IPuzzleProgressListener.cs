/*
 * Receives the maximum stage and tries in OnInitProgress, in that order, and PuzzleProgressEvent
 * values in OnProgress.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzleProgressListener
    {
        void OnInitProgress(int maxStage, int maxTries);
        void OnProgress(PuzzleProgressEvent progressEv);
    }
}
