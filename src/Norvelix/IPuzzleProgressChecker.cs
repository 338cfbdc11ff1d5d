/*
 * Tracks the current stage and tries, takes progress listeners, and advances or resets segment and
 * stage as the passed flags request.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPuzzleProgressChecker
    {
        void AddProgressListener(IPuzzleProgressListener listener);
        void CheckSegment(bool shouldNext, bool shouldResetStage, bool shouldResetSegment);
        int GetCurStage();
        int GetCurTries();
        void ResetStage(bool shouldResetStage);
    }
}
