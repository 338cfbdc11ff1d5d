/*
 * Shows the inventory as a list of InventoryBar pages, one visible at a time, slides the panel in
 * and out, and keeps the selection in step with InventoryController. A new item goes into the
 * first bar that is not full, and that bar is shown. A removed item empties its slot, and each
 * following non-empty bar passes its first item back one bar, so items stay packed from the first
 * bar. Each visibility change clears the selection and returns to the first bar.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Norvelix
{
	/// <summary>
	/// Saved per item. The one-argument constructor leaves the sprite name empty and the size zero.
	/// </summary>
	[System.Serializable]
	public struct InventoryUnitData
	{
		public string m_inventoryId;
		public string m_spriteName;
		public Vec2 m_size;
		public string m_textId;

		public InventoryUnitData( string inventoryId ) {
			m_inventoryId = inventoryId;
			m_spriteName = string.Empty;
			m_size = new Vec2( 0f, 0f );
			m_textId = string.Empty;
		}

		public InventoryUnitData( string spriteName, string inventoryId, string textId ) {
			m_spriteName = spriteName;
			m_inventoryId = inventoryId;
			// Items built with this constructor get a fixed 85 by 85 size.
			m_size = new Vec2( 85f, 85f );
			m_textId = textId;
		}

		public InventoryUnitData( string spriteName, string inventoryId, Vec2 size, string textId ) {
			m_spriteName = spriteName;
			m_inventoryId = inventoryId;
			m_size = size;
			m_textId = textId;
		}
	}

	public class InventoryView : MonoBehaviour
	{
		public RectTransform m_rectTransform;
		public List<InventoryBar> m_inventoryBars;
		public InventoryTrigger m_inventoryTrigger;
		public GameObject m_hud;

		private InventoryController m_inventoryController;
		private string m_selectedInventoryId = string.Empty;
		private int m_curShownInventoryBar;
		/// <summary>
		/// The open position; the closed position is 170 units below it.
		/// </summary>
		private Vector2 m_initialInventoryPos;

		public BlytheSpecialItemController m_specialItemController;

		public void Init( InventoryController inventoryController )
		{
			// Captured before SetVisible, which measures both positions from this value.
			m_initialInventoryPos = m_rectTransform.anchoredPosition;
			m_curShownInventoryBar = 0;
			for (int i = 0; i < m_inventoryBars.Count; i++)
			{
				m_inventoryBars[i].SetIndex( i );
				if (i == m_curShownInventoryBar)
				{
					m_inventoryBars[i].Show();
				} else {
					m_inventoryBars[i].Hide();
				}
			}

			m_inventoryController = inventoryController;
			// force places the panel at once instead of tweening, and the controller reference is
			// already set for SetVisible's callback.
			SetVisible( false, true );
			m_inventoryTrigger.Setup( inventoryController );
			m_specialItemController.Setup( this );
		}

		public void ShowHud( bool flag )
		{
			m_hud.SetActive( flag );
		}

		public void SetVisible( bool isVisible, bool force = false )
		{
			// For example, an open position of (0, 40) gives a closed position of (0, -130).
			Vector2 pos = isVisible ? m_initialInventoryPos : m_initialInventoryPos + new Vector2( 0, -170f );
			if ( force )
			{
				m_rectTransform.anchoredPosition = pos;
			} else {
				m_rectTransform.DOAnchorPos( pos, 0.5f ).SetEase( Ease.OutExpo );
			}
			ClearSelection();
			// Every open or close returns to the first bar.
			SwapVisibilityBars( 0 );
			m_inventoryTrigger.Toggle( isVisible );
			// Keeps the controller's flag in step, including when the view closes itself after a
			// removal or an add.
			m_inventoryController.SetShowing( isVisible );
		}

		public void SetSelectedInventory( string inventoryId )
		{
			ClearSelection();
			m_selectedInventoryId = inventoryId;
			m_inventoryController.SetSelectedInventory( inventoryId );
			// The selected id is also offered to the special-item controller.
			m_specialItemController.TryShowSpecialItem( inventoryId );
		}

		public void ClearSelection()
		{
			foreach ( InventoryBar bar in m_inventoryBars )
			{
				bar.ClearSelection();
			}
			m_selectedInventoryId = string.Empty;
			m_inventoryController.SetSelectedInventory( m_selectedInventoryId );
		}

		private InventoryBar GetAvailableInventoryBar()
		{
			for (int i = 0; i < m_inventoryBars.Count; i++)
			{
				if (!m_inventoryBars[i].IsFull())
				{
					// Full bars passed on the way are hidden, and the first non-full bar becomes
					// the shown one.
					m_curShownInventoryBar = i;
					m_inventoryBars[i].Show();
					return m_inventoryBars[i];
				} else {
					m_inventoryBars[i].Hide();
				}
			}
			return null;
		}

		public void RefreshVisibilityInventoryBar()
		{
			if ( !m_inventoryBars[m_curShownInventoryBar].HasAtLeastOneItem())
			{
				ShowPrevInventoryBar();
			}
		}

		public void AddInventory( Sprite inventorySprite, InventoryUnitData inventoryData, bool isNewEntry = false )
		{
			// Null when every bar is full, and then the view changes nothing.
			InventoryBar inventoryBar = GetAvailableInventoryBar();
			if ( inventoryBar )
			{
				inventoryBar.AddInventory( inventorySprite, inventoryData, isNewEntry );
				// A new item opens the panel; a restored one closes it, which also returns to the
				// first bar.
				SetVisible( isNewEntry );
			}
		}

		public InventoryBar GetInventoryBarByItem( string inventoryId )
		{
			foreach ( InventoryBar bar in m_inventoryBars )
			{
				if ( bar.IsInventoryItemInBar( inventoryId ) )
				{
					return bar;
				}
			}
			return null;
		}

		public void RemoveCurrentSelectedInventory()
		{
			RemoveInventory( m_selectedInventoryId );
		}

		public void RemoveInventory( string inventoryId )
		{
			InventoryBar targetInventoryBar = GetInventoryBarByItem( inventoryId );
			if ( targetInventoryBar )
			{
				targetInventoryBar.RemoveInventory( inventoryId );

				// Each following bar hands its first item back to the bar before it, so every gap
				// closes. A moved item keeps its sprite and size.
				for ( int i = targetInventoryBar.GetIndex(); i + 1 < m_inventoryBars.Count && m_inventoryBars[i + 1].HasAtLeastOneItem(); i++ )
				{
					InventoryItem firstItem = m_inventoryBars[i + 1].GetInventoryItemByIndex( 0 );
					if ( firstItem )
					{
						Vector2 size = firstItem.m_content.rectTransform.GetSize();
						// The empty sprite name and text id have no effect, since
						// InventoryBar.AddInventory reads only the size and id. For example, with
						// bar 1 holding two items, its first item moves into bar 0's freed slot
						// and the loop goes on to bar 2.
						m_inventoryBars[i].AddInventory( firstItem.GetContent(), new InventoryUnitData( string.Empty, firstItem.GetInventoryId(), new Vec2( size.x, size.y ), string.Empty ) );
						// Removal runs after the add and goes by the moved item's id, which now
						// also sits in bar i. Bar i + 1 is searched for it, so the copy just
						// placed in bar i is left in place.
						m_inventoryBars[i + 1].RemoveFirstIndexInventory();
					}
				}
			}

			// Ends with the selection cleared and the panel closed, even when the id was not
			// found.
			ClearSelection();
			SetVisible( false );
		}

		public void ShowNextInventoryBar()
		{
			// Paging forward is allowed only from a full bar that is not the last one, and only
			// into a bar that has at least one item.
			if ( m_curShownInventoryBar == m_inventoryBars.Count - 1  || !m_inventoryBars[m_curShownInventoryBar].IsFull() )
			{
				return;
			}
			if ( m_inventoryBars[m_curShownInventoryBar + 1].HasAtLeastOneItem() )
			{
				int newShownBar = m_curShownInventoryBar + 1;
				SwapVisibilityBars( newShownBar );
			}
		}

		public void ShowPrevInventoryBar()
		{
			if ( m_curShownInventoryBar <= 0 )
			{
				return;
			}
			int newShownBar = m_curShownInventoryBar - 1;
			SwapVisibilityBars( newShownBar );
		}

		void SwapVisibilityBars( int newShownBar )
		{
			// Does nothing for the bar already shown, so the selection is cleared only on a real
			// change of bar.
			if ( m_curShownInventoryBar == newShownBar )
			{
				return;
			}
			ClearSelection();
			m_inventoryBars[m_curShownInventoryBar].Hide();
			m_curShownInventoryBar = newShownBar;
			m_inventoryBars[m_curShownInventoryBar].Show();
		}
	}
}
