/*
 * Serializable loop modes: Restart, Yoyo or Incremental.
 */
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public enum Loop
    {
        Restart,
        Yoyo,
        Incremental
    }

}
