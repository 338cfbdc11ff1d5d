/*
 * Serializable choice of fading audio in, out, or not at all.
 */
using UnityEngine;

namespace Norvelix
{
    [System.Serializable]
    public enum AudioFadeType
    {
        IN,
        OUT,
        NONE
    }
}
