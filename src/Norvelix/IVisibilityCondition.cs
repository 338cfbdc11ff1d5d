/*
 * Condition that answers through CanVisible whether something may be visible.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IVisibilityCondition
    {
        bool CanVisible();
    }
}
