using System;

namespace Norvelix
{
    /// <summary>
    /// Named only by IPuzzleProgressListener, which nothing uses; the type alone, with no members.
    /// </summary>
    [Serializable]
    public struct PuzzleProgressEvent
    {
    }
}
