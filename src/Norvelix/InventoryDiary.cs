/*
 * An inventory entry whose selection does nothing. InventoryBar counts it as a slot but skips it
 * in all of its content checks.
 */
using UnityEngine;

namespace Norvelix
{
	public class InventoryDiary : MonoBehaviour, IInventoryItem
	{
		public void OnSelect()
		{
		}
	}
}
