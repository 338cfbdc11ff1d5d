/*
 * Represents one inventory slot. The content Image shows the item sprite, the border Image marks
 * selection, and the stored id names the item. A slot counts as empty when its content sprite is
 * null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
	public class InventoryItem : MonoBehaviour, IInventoryItem
	{
		private InventoryView m_inventoryView;
		public Image m_border;
		public Image m_content;
		private string m_inventoryId;

		void Awake()
		{
			m_border.enabled = false;
		}

		public void SetInventoryView( InventoryView inventoryView )
		{
			m_inventoryView = inventoryView;
		}

		public void ClearSelection()
		{
			m_border.enabled = false;
		}

		public void OnSelect()
		{
			// Empty slots cannot be selected.
			if ( GetContent() == null )
			{
				return;
			}

			// Tapping a selected slot clears the selection through the view. Otherwise the view
			// first clears every border, and only after that is this slot's border turned on, so
			// at most one border stays lit.
			if ( m_border.enabled )
			{
				m_border.enabled = false;
				m_inventoryView.ClearSelection();
			} else {
				m_inventoryView.SetSelectedInventory( m_inventoryId );
				m_border.enabled = true;
			}
		}

		public void SetContent( Sprite sprite, Vec2 size, bool isNewEntry = false )
		{
			m_content.sprite = sprite;
			m_content.rectTransform.SetSize( new Vector2( size.m_x, size.m_y ) );
			// The image is hidden when there is no sprite, so an empty slot shows nothing.
			m_content.enabled = sprite == null ? false : true;
			if ( isNewEntry )
			{
				// Punches the scale by 0.3 on each axis for 0.3 seconds, with 5 vibrations and
				// elasticity 0.5.
				m_content.rectTransform.DOPunchScale( Vector3.one * 0.3f, 0.3f, 5, 0.5f );
			}
		}

		public Sprite GetContent()
		{
			return m_content.sprite;
		}

		public void SetInventoryId( string inventoryId )
		{
			m_inventoryId = inventoryId;
		}

		public string GetInventoryId()
		{
			return m_inventoryId;
		}
	}
}
