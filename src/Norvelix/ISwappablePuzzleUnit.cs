/*
 * Unit that holds a current value of type T, which can be swapped for another.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISwappablePuzzleUnit<T>
    {
        T GetCurSwap();
        void Swap(T t);
    }
}
