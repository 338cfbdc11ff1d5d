/*
 * Keeps the saved list of collected items and the current selection, and mirrors both in the
 * InventoryView. InitGameController loads the stored InventoryData and shows each entry.
 * AddInventory appends an item, shows its sprite and notifies every listener.
 * MatchSelectedInventory checks the selection against a puzzle's accepted ids: on a match it
 * removes the item, otherwise it tells listeners which wrong-item notice to show. RemoveInventory
 * changes only the data, while RemoveSelectedInventory and RemoveAll also update the view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace Norvelix
{
	public struct AddInventoryEvent
	{
		public string m_inventoryId;
		public string m_textId;
		public bool m_isNew;

		public AddInventoryEvent( string id, string textId, bool isNew ) {
			m_inventoryId = id;
			m_textId = textId;
			m_isNew = isNew;
		}
	}

	public class InventoryController : MonoBehaviour, IGameController
	{
		public InventoryView m_inventoryView;

		private GameEngine m_engine;
		private TextureManager m_textureManager;
		private BlythePersisters m_persisters;
		private InventoryData m_inventoryData;
		/// <summary>
		/// A null or empty value means nothing is selected; InventoryView writes it through
		/// SetSelectedInventory.
		/// </summary>
		private string m_curSelectedInventory;

		public SfxComponent m_sfxShowInventory;

		private bool m_isShowing;
		private List<IInventoryListener> m_inventoryListeners = new List<IInventoryListener>();

		public void InitGameController( IGameStarter gameStarter )
		{
			m_engine = gameStarter.GetGameEngine();
			m_textureManager = m_engine.GetSystem<TextureManager>();
			m_persisters = m_engine.GetSystem<BlythePersisters>();
			m_inventoryData = m_persisters.GetInventoryData();

			// Init has to come first, because the view's AddInventory calls SetVisible, which uses
			// the controller reference that Init stores.
			m_inventoryView.Init( this );
			for ( int i = 0; i < m_inventoryData.m_inventories.Count; i++ )
			{
				Sprite inventorySprite = m_textureManager.GetSprite( m_inventoryData.m_inventories[i].m_spriteName );
				// Restored items are passed as not new, so they get no punch animation and each
				// add leaves the panel closed.
				m_inventoryView.AddInventory( inventorySprite, m_inventoryData.m_inventories[i], false );
			}

			if ( null != m_sfxShowInventory )
			{
				m_sfxShowInventory.Setup( m_engine.GetSystem<AudioManager>() );
			}
		}

		public void StartGameController()
		{
		}

		public void ShowHud( bool flag )
		{
			m_inventoryView.ShowHud( flag );
		}

		public bool ToggleInventory()
		{
			m_isShowing = !m_isShowing;
			m_inventoryView.SetVisible( m_isShowing );
			if ( null != m_sfxShowInventory )
			{
				m_sfxShowInventory.Play();
			}

			return m_isShowing;
		}

		public void SetShowing( bool isShowing )
		{
			// Records the flag only, so InventoryView.SetVisible can call back here without
			// opening or closing the panel again.
			m_isShowing = isShowing;
		}

		public void ShowInventory( bool flag )
		{
			m_isShowing = flag;
			m_inventoryView.SetVisible( flag );
		}

		public void RemoveSelectedInventory()
		{
			RemoveInventory( m_curSelectedInventory );
			// The id is cleared after the data removal, and the view then removes the item by its
			// own stored selected id.
			m_curSelectedInventory = string.Empty;
			m_inventoryView.RemoveCurrentSelectedInventory();
		}

		public void RemoveAll()
		{
			for ( int i = 0; i < m_inventoryData.m_inventories.Count; i++ )
			{
				// The view is emptied id by id before the data list is cleared, since the loop
				// reads its ids from that list.
				m_inventoryView.RemoveInventory( m_inventoryData.m_inventories[i].m_inventoryId );
			}
			m_inventoryData.m_inventories.Clear();
		}

		public void RemoveInventory( string inventoryId )
		{
			List<InventoryUnitData> inventories = m_inventoryData.m_inventories;
			// FindIndex stops at the first entry with this id, so only one entry is removed; an
			// unknown id changes nothing.
			int index = inventories.FindIndex( ( l ) => {
				return l.m_inventoryId == inventoryId;} 
			);
			if ( index != -1 )
			{
				inventories.RemoveAt( index );
			}
		}

		public void AddInventory( InventoryUnitData inventoryData, bool isNewInventory = false )
		{
			// Contains uses the struct's field-by-field equality, so an entry with the same id but
			// a different sprite, size or text id is added again.
			if ( m_inventoryData.m_inventories.Contains( inventoryData ) )
			{
				return;
			}

			m_inventoryData.m_inventories.Add( inventoryData );
			Sprite inventorySprite = m_textureManager.GetSprite( inventoryData.m_spriteName );
			m_inventoryView.AddInventory( inventorySprite, inventoryData, isNewInventory );

			for ( int i = 0; i < m_inventoryListeners.Count; i++ )
			{
				m_inventoryListeners[i].OnAddInventory( new AddInventoryEvent( inventoryData.m_inventoryId, inventoryData.m_textId, isNewInventory ) );
			}
		}

		public ReadOnlyCollection<InventoryUnitData> GetInventories()
		{
			return m_inventoryData.m_inventories.AsReadOnly();
		}

		public string GetSelectedInventory()
		{
			return m_curSelectedInventory;
		}

		public void SetSelectedInventory( string selectedInventory )
		{
			m_curSelectedInventory = selectedInventory;
		}

		private string GetExceptionalNotifId( List<ExceptionalNeedInventory> exceptionalInventories )
		{
			string result = string.Empty;
			for ( int i = 0; i < exceptionalInventories.Count; i++ )
			{
				// No break, so the last entry listed for the selected id wins; no entry gives an
				// empty string.
				if ( exceptionalInventories[i].m_inventoryId == m_curSelectedInventory )
				{
					result = exceptionalInventories[i].m_incorrectNotifId;
				}
			}
			return result;
		}

		public string MatchSelectedInventory( List<string> candidateInventories, List<ExceptionalNeedInventory> exceptionalInventories, bool dontRemoveInventory = false )
		{
			if ( string.IsNullOrEmpty( m_curSelectedInventory ) )
			{
				return string.Empty;
			}

			string matchItem = string.Empty;

			for ( int i = 0; i < candidateInventories.Count; i++ )
			{
				if ( candidateInventories[i] == m_curSelectedInventory )
				{
					// A match removes the item and, through the view, clears the selection, so
					// later candidates cannot match the same item again.
					if ( !dontRemoveInventory )
					{
						RemoveSelectedInventory();
					}
					matchItem = candidateInventories[i];
				}
			}

			// No match sends each listener the exceptional notice id for the selected item, which
			// is still set here, or an empty string when none is listed.
			if ( string.IsNullOrEmpty( matchItem ) )
			{
				for ( int i = 0; i < m_inventoryListeners.Count; i++ )
				{
					m_inventoryListeners[i].OnWrongInventory( GetExceptionalNotifId( exceptionalInventories ) );
				}
			}
			return matchItem;
		}

		public void AddInventoryListener( IInventoryListener inventoryListener )
		{
			m_inventoryListeners.Add( inventoryListener );
		}

		public bool RemoveInventoryListener( IInventoryListener inventoryListener )
		{
			return m_inventoryListeners.Remove( inventoryListener );
		}
	}

}
