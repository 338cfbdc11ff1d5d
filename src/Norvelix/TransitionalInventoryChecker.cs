/*
 * Chooses a transitional unit's step from the selected inventory item: a match with m_shouldNextId
 * advances the unit, and a match with m_shouldPrevId steps it back.
 */
using UnityEngine;

namespace Norvelix
{
    public class TransitionalInventoryChecker : MonoBehaviour
    {
        private InventoryController m_inventoryController;
        public string m_shouldNextId;
        public string m_shouldPrevId;

        public void Setup(PuzzleEntity puzzleEntity)
        {
            m_inventoryController = puzzleEntity.GetGameStarter().GetController<InventoryController>();
        }

        public void CheckInventory(ITransitionalUnit unit)
        {
            if(m_inventoryController.GetSelectedInventory() == m_shouldNextId)
            {
                unit.SetNextTransition();
            }

            // Both checks run, so if the two ids are equal the unit is asked to advance and then
            // to step back.
            if(m_inventoryController.GetSelectedInventory() == m_shouldPrevId)
            {
                unit.SetPreviousTransition();
            }
        }
    }
}
