/*
 * Inventory item notified through OnSelect when it is selected.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IInventoryItem
    {
        void OnSelect();
    }
}
