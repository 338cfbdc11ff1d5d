/*
 * Holds one page of inventory slots. On Awake it gathers the IInventoryItem children and creates
 * empty slots from the prefab until the page has six entries, linking each new slot to the parent
 * InventoryView. New items fill the first empty InventoryItem in list order. Removing an item
 * empties its slot and moves it to the end of both the list and the sibling order, so filled slots
 * stay packed at the front. Show and Hide switch the page through its CanvasGroup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
	public class InventoryBar : MonoBehaviour
	{
		public GameObject m_inventoryItemPrefab;
		public CanvasGroup m_canvasGroup;

		private InventoryView m_inventoryView;
		private List<IInventoryItem> m_inventoryItems = new List<IInventoryItem>();
		private int m_index;
		private int MAX_INVENTORY_ITEM = 6;

		public void SetIndex( int index )
		{
			m_index = index;
		}

		public int GetIndex()
		{
			return m_index;
		}

		void Awake()
		{
			Transform parent = transform.parent;
			// The view is looked up only on the direct parent; without one, m_inventoryView stays
			// null and new slots get a null view.
			InventoryView inventoryView = parent.GetComponent<InventoryView>();
			if ( inventoryView )
			{
				m_inventoryView = inventoryView;
			}

			foreach ( Transform child in transform )
			{
				IInventoryItem inventoryItem = child.GetComponent<IInventoryItem>();
				if ( inventoryItem != null )
				{
					m_inventoryItems.Add( inventoryItem );
				}
			}
			// Entries that are not InventoryItem, such as InventoryDiary, count toward the six but
			// are skipped by every content check below. For example, two existing children leave 4
			// slots to create; more than six gives a negative value and no slots are created.
			int remSlot = MAX_INVENTORY_ITEM - m_inventoryItems.Count;
			for ( int i = 0; i < remSlot; i++ )
			{
				GameObject item = GameObject.Instantiate( m_inventoryItemPrefab );
				item.transform.SetParent( transform, false );
				// An instance without an InventoryItem stays under the bar but is never added to
				// the list.
				InventoryItem inventoryItem = item.GetComponent<InventoryItem>();
				if ( inventoryItem )
				{
					inventoryItem.SetInventoryView( m_inventoryView );
					inventoryItem.SetContent( null, new Vec2(), false );
					m_inventoryItems.Add( inventoryItem );
				}
			}
		}

		public bool IsFull()
		{
			foreach ( IInventoryItem item in m_inventoryItems )
			{
				InventoryItem inventoryItem = item as InventoryItem;
				// A bar with no InventoryItem entries at all reports full.
				if ( inventoryItem && inventoryItem.GetContent() == null )
				{
					return false;
				}
			}
			return true;
		}

		private InventoryItem GetAvailableInventoryItem()
		{
			for ( int i = 0; i < m_inventoryItems.Count; i++ )
			{
				InventoryItem result = m_inventoryItems[i] as InventoryItem;
				if ( result != null && result.GetContent() == null )
				{
					result.m_content.transform.localScale = Vector3.one;
					return result;
				}
			}
			return null;
		}

		public void AddInventory( Sprite inventorySprite, InventoryUnitData inventoryData, bool isNewEntry = false )
		{
			InventoryItem inventoryItem = GetAvailableInventoryItem();
			if ( inventoryItem )
			{
				inventoryItem.SetContent( inventorySprite, inventoryData.m_size, isNewEntry );
				inventoryItem.SetInventoryId( inventoryData.m_inventoryId );
			}
		}

		public InventoryItem GetInventoryItemByIndex( int index )
		{
			// Throws for an index out of range, and returns null when the entry at that index is
			// not an InventoryItem.
			return m_inventoryItems[index] as InventoryItem;
		}

		public InventoryItem GetInventoryItemById( string inventoryId )
		{
			foreach ( IInventoryItem item in m_inventoryItems )
			{
				InventoryItem inventoryItem = item as InventoryItem;
				if ( null != inventoryItem && inventoryItem.GetInventoryId() == inventoryId )
				{
					return inventoryItem;
				}
			}
			return null;
		}

		public void RemoveInventory( string inventoryId )
		{
			InventoryItem inventoryItem = GetInventoryItemById( inventoryId );
			if ( null != inventoryItem )
			{
				// Keeps the sibling order and the list order the same. For example, with A, B and
				// C filled, removing B gives A, C and then the empty B.
				inventoryItem.transform.SetAsLastSibling();
				m_inventoryItems.Remove( inventoryItem );
				inventoryItem.SetContent( null, new Vec2( 0f, 0f ), false );
				m_inventoryItems.Add( inventoryItem );
			}
		}

		public void RemoveFirstIndexInventory()
		{
			// After the compaction in RemoveInventory, index 0 holds this bar's first item.
			InventoryItem firstItem = m_inventoryItems[0] as InventoryItem;
			if ( firstItem )
			{
				RemoveInventory( firstItem.GetInventoryId() );
			}
		}

		public void Show()
		{
			m_canvasGroup.alpha = 1f;
			m_canvasGroup.blocksRaycasts = true;
		}

		public void Hide()
		{
			m_canvasGroup.alpha = 0f;
			m_canvasGroup.blocksRaycasts = false;
		}

		public void ClearSelection()
		{
			foreach ( IInventoryItem item in m_inventoryItems )
			{
				InventoryItem inventoryItem = item as InventoryItem;
				if ( inventoryItem )
				{
					inventoryItem.ClearSelection();
				}
			}
		}

		public bool IsInventoryItemInBar( string inventoryId )
		{
			foreach ( IInventoryItem item in m_inventoryItems )
			{
				InventoryItem inventoryItem = item as InventoryItem;
				if ( null != inventoryItem && inventoryItem.GetInventoryId() == inventoryId )
				{
					return true;
				}
			}
			return false;
		}

		public bool HasAtLeastOneItem()
		{
			foreach ( IInventoryItem item in m_inventoryItems )
			{
				InventoryItem inventoryItem = item as InventoryItem;
				if ( inventoryItem && inventoryItem.GetContent() != null )
				{
					return true;
				}
			}
			return false;
		}
	}
}
