using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// The diary book's save file. Nothing is written into it yet, so it saves as an empty object.
    /// </summary>
    [System.Serializable]
    public class DiaryData
    {
    }
}
