/*
 * Receives the current list of SwapCheckerData when a swap updates.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public interface ISwapProcessorListener
    {
        void OnUpdateSwap(List<SwapCheckerData> swapData);
    }
}
