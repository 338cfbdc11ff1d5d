/*
 * Shows the special item that matches an id. TryShowSpecialItem activates only items whose m_id
 * equals the id, hides the rest, and opens SpecialItemScreen for each match. An unknown id hides
 * every item and opens nothing. Setup must be given the inventory view, whose selection is cleared
 * when the screen is about to disappear.
 */
using System.Collections.Generic;
using UnityEngine;
using Norvelix;
using UnityEngine.UI;

public class BlytheSpecialItemController : MonoBehaviour, IViewListener {
	public CSceneController m_sceneController;
	public List<BlytheSpecialItem> m_specialItems = new List<BlytheSpecialItem>();
	private InventoryView m_inventoryView;

	public void Setup (InventoryView inventView) {
		for (int i = 0; i < m_specialItems.Count; i++) {
			m_specialItems[i].Setup();
		}
		m_inventoryView = inventView;
	}

	public void TryShowSpecialItem (string itemId) {
		for (int i = 0; i < m_specialItems.Count; i++) {
			m_specialItems[i].SetShow(itemId == m_specialItems[i].m_id);
			if (m_specialItems[i].m_id == itemId) {
				m_sceneController.ProcessSceneEvent<SetVisibleData>(new SetVisibleData("SpecialItemScreen", true, false));
			}
		}
	}

	public void OnDidAppear () {
	}
	public void OnWillAppear () {
	}
	public void OnDidDisappear () {
	}
	public void OnWillDisappear () {
		m_inventoryView.ClearSelection();
	}

}
