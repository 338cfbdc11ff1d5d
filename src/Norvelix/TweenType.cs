/*
 * Serializable tween mode, To or By.
 */
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public enum TweenType
    {
        To,
        By
    }

}
