/*
 * Makes the button that opens and closes the inventory. A tap flips the controller's state and
 * shows sprite 1 when the panel is open and sprite 0 when it is closed, resizing the image to the
 * sprite. Toggle sets the same icon without changing the controller, and m_sprites needs at least
 * two entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Norvelix
{
	public class InventoryTrigger : MonoBehaviour
	{
		private InventoryController m_inventoryController;
		private TapController m_tapController;
		public Image m_image;
		public List<Sprite> m_sprites = new List<Sprite>();

		public void Setup( InventoryController inventCont )
		{
			m_inventoryController = inventCont;
			m_tapController = new TapController( gameObject );
			m_tapController.AddTapEvent( OnTap );
		}

		public void Toggle( bool flag )
		{
			int index = flag ? 1 : 0;
			m_image.sprite = m_sprites[index];
			m_image.SetNativeSize();
		}

		public void OnTap( BaseEventData baseEvent )
		{
			int index = m_inventoryController.ToggleInventory() ? 1 : 0;
			m_image.sprite = m_sprites[index];
			m_image.SetNativeSize();
		}
	}
}
