/*
 * Serializable list of int Contents that forms a swap win condition.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Norvelix
{
    [System.Serializable]
    public struct SwapWinCondition
    {
        public List<int> Contents;
    }
}
