/*
 * Condition queried through CanTap to decide whether a button may be tapped.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IButtonOpenerCondition
    {
        bool CanTap();
    }
}
