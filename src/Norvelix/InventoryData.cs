using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	// This class is used to save the data of the added inventories.
	[System.Serializable]
	public class InventoryData
	{
		public List<InventoryUnitData> m_inventories;

		public InventoryData() {
			m_inventories = new List<InventoryUnitData>();
		}
	}
}
