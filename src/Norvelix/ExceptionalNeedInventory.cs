/*
 * Serializable pair of string IDs, m_inventoryId and m_incorrectNotifId.
 */
using UnityEngine;

namespace Norvelix
{
	[System.Serializable]
	public struct ExceptionalNeedInventory
	{
		public string m_inventoryId;
		public string m_incorrectNotifId;
    }
}
