/*
 * Told of added inventory through an AddInventoryEvent, or of wrong inventory with an
 * incorrectNotifId string.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IInventoryListener
    {
        void OnAddInventory(AddInventoryEvent ev);
        void OnWrongInventory(string incorrectNotifId);
    }
}
