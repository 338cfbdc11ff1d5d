/*
 * Exercises the inventory controller and its view through a started game scene. The class
 * registers itself as an inventory listener and records add events and wrong-item notices. Items
 * are added straight through the controller, and slots are tapped with simulated clicks. StartGame
 * must run first, since every helper reads m_game and m_inv. Panel position is read only after 60
 * frames so the slide has finished; these tests expect -170 when closed and 0 when open.
 */
using System.Collections.Generic;
using System.Linq;
using Norvelix;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class InventoryTests : EngineTest, IInventoryListener {
	GameScene m_game;
	InventoryController m_inv;
	List<string> m_wrong = new List<string>();
	List<AddInventoryEvent> m_added = new List<AddInventoryEvent>();

	void IInventoryListener.OnAddInventory (AddInventoryEvent ev) { m_added.Add(ev); }
	void IInventoryListener.OnWrongInventory (string id) { m_wrong.Add(id); }

	/// <summary>
	/// The scene comes with two bars; the loop adds one more per step from bar 0's item prefab,
	/// before Activate, and adds nothing for two or fewer.
	/// </summary>
	void StartGame (int bars = 2) {
		m_game = GameScene.Build(m_saveFolder);
		for (int i = 2; i < bars; i++)
			m_game.AddInventoryBar(m_game.m_inventoryView.m_inventoryBars[0].m_inventoryItemPrefab);
		m_game.Activate();
		m_game.Settle();
		m_inv = m_game.m_inventoryController;
		// Registered after startup, so the starting key and letter are never recorded in m_added.
		m_inv.AddInventoryListener(this);
	}

	InventoryItem Slot (int bar, int index) {
		return m_game.m_inventoryView.m_inventoryBars[bar].GetInventoryItemByIndex(index);
	}

	float PanelY () {
		EngineHost.Frames(60);
		return m_game.m_inventoryView.m_rectTransform.anchoredPosition.y;
	}

	/// <summary>
	/// Every item uses the item_ring sprite, and the id doubles as its name.
	/// </summary>
	void Add (string id, bool isNew = false) {
		m_inv.AddInventory(new InventoryUnitData("item_ring", id, id), isNew);
	}

	[Fact]
	public void NewFindSlidesPanelInAndMatchRemovesIt () {
		StartGame();
		Assert.Equal(-170f, PanelY());
		Add("ring", true);
		Assert.Equal(0f, PanelY());
		Assert.Equal("inventory_open", m_game.m_inventoryTrigger.m_image.sprite.name);
		Assert.True(m_added.Single().m_isNew);

		// Slot 2 holds the ring after key and letter. Matching removes it by default, empties the
		// slot, and the panel slides closed again.
		EventSystem.Click(Slot(0, 2).gameObject);
		Assert.Equal("ring", m_inv.MatchSelectedInventory(new List<string> { "ring" }, new List<ExceptionalNeedInventory>()));
		Assert.Equal(new[] { "key", "letter" }, m_inv.GetInventories().Select(x => x.m_inventoryId));
		Assert.Null(Slot(0, 2).GetContent());
		Assert.Equal(-170f, PanelY());
	}

	[Fact]
	public void SavedItemsComeBackHiddenBeforeTheScenesOwn () {
		InventoryData saved = new InventoryData();
		saved.m_inventories.Add(new InventoryUnitData("item_ring", "ring", "item_ring"));
		new JsonDataSerializer().Save(saved, System.IO.Path.Combine(m_saveFolder, BlythePersisters.m_inventoryName + BlytheConstants.SAVED_FILE_FORMAT));
		StartGame();
		// The saved ring loads ahead of the scene's key and letter, and the panel stays closed
		// because it is not new.
		Assert.Equal(new[] { "ring", "key", "letter" }, m_inv.GetInventories().Select(x => x.m_inventoryId));
		Assert.Equal("item_ring", Slot(0, 0).GetContent().name);
		Assert.Equal(-170f, PanelY());
	}

	[Fact]
	public void TapSelectsOneItemAndTapsAgainToDeselect () {
		StartGame();
		Add("ring");
		// Selecting slot 2 turns off slot 0's border. Tapping slot 2 again clears the selection to
		// "", and tapping the empty slot 5 selects nothing.
		EventSystem.Click(Slot(0, 0).gameObject);
		EventSystem.Click(Slot(0, 2).gameObject);
		Assert.Equal("ring", m_inv.GetSelectedInventory());
		Assert.False(Slot(0, 0).m_border.enabled);
		EventSystem.Click(Slot(0, 2).gameObject);
		Assert.Equal("", m_inv.GetSelectedInventory());
		EventSystem.Click(Slot(0, 5).gameObject);
		Assert.Equal("", m_inv.GetSelectedInventory());
		Assert.False(Slot(0, 5).m_border.enabled);
	}

	[Theory]
	[InlineData("key", true, "key", "", null)]
	[InlineData("key", false, "", "wrong_item_2", "wrong_item_2")]
	[InlineData("ring", false, "", "wrong_item_2", "")]
	[InlineData(null, false, "", "", null)]
	public void MatchKeepsOrTellsListenersOfAWrongItem (string selected, bool keep, string match, string exceptional, string told) {
		StartGame();
		Add("ring");
		if (selected != null)
			EventSystem.Click(Slot(0, selected == "key" ? 0 : 2).gameObject);
		List<string> wanted = keep ? new List<string> { "key" } : new List<string> { "letter" };
		List<ExceptionalNeedInventory> exceptions = new List<ExceptionalNeedInventory> {
			new ExceptionalNeedInventory { m_inventoryId = "key", m_incorrectNotifId = exceptional }
		};
		Assert.Equal(match, m_inv.MatchSelectedInventory(wanted, exceptions, keep));
		Assert.Equal(told == null ? new string[0] : new[] { told }, m_wrong);
		// Three items remain in every row: the matching row keeps the key, and mismatches remove
		// nothing.
		Assert.Equal(3, m_inv.GetInventories().Count);
	}

	[Fact]
	public void PagesTurnOnlyFromAFullPageAndRemovalPullsTheNextPageBack () {
		StartGame();
		InventoryView view = m_game.m_inventoryView;
		// Bars hold six slots here, so key, letter and item0 to item3 fill bar 0 while bar 1 is
		// empty, and ShowNext leaves bar 0 showing.
		for (int i = 0; i < 4; i++)
			Add("item" + i);
		view.ShowNextInventoryBar();
		Assert.Equal(1f, view.m_inventoryBars[0].m_canvasGroup.alpha);
		Add("item4");
		Assert.Equal(0f, view.m_inventoryBars[1].m_canvasGroup.alpha);
		view.ShowNextInventoryBar();
		view.ShowNextInventoryBar();
		Assert.Equal(0f, view.m_inventoryBars[0].m_canvasGroup.alpha);
		Assert.Equal(1f, view.m_inventoryBars[1].m_canvasGroup.alpha);
		view.ShowPrevInventoryBar();
		Assert.Equal(1f, view.m_inventoryBars[0].m_canvasGroup.alpha);
		// Removing item0 pulls item4 back from bar 1, and the ShowNext that follows leaves bar 1
		// hidden. Removing key then gives letter, item1, item2, item3, item4, with item4 at slot
		// 4.
		view.m_inventoryBars[0].RemoveInventory("item0");
		view.ShowNextInventoryBar();
		Assert.Equal(0f, view.m_inventoryBars[1].m_canvasGroup.alpha);

		m_inv.RemoveInventory("key");
		view.RemoveInventory("key");
		Assert.Equal("item4", Slot(0, 4).GetInventoryId());
		Assert.False(view.m_inventoryBars[1].HasAtLeastOneItem());
		Assert.Equal(1f, view.m_inventoryBars[0].m_canvasGroup.alpha);
	}

	[Fact]
	public void RemovalClosesEveryFollowingBarAndMovedItemsKeepTheirSize () {
		// Three bars hold all 18 items. Removing key shifts every later item back one slot across
		// bars: item4 moves to bar 0 slot 5 and item10 to bar 1 slot 5. Bar 2 keeps item11 to
		// item15 and can still be shown.
		StartGame(3);
		InventoryView view = m_game.m_inventoryView;
		for (int i = 0; i < 16; i++)
			Add("item" + i);
		m_inv.RemoveInventory("key");
		view.RemoveInventory("key");
		Assert.Equal("item4", Slot(0, 5).GetInventoryId());
		Assert.Equal(new Vector2(85f, 85f), Slot(0, 5).m_content.rectTransform.GetSize());
		Assert.Equal("item_ring", Slot(0, 5).GetContent().name);
		Assert.Equal("item10", Slot(1, 5).GetInventoryId());
		view.ShowNextInventoryBar();
		view.ShowNextInventoryBar();
		Assert.Equal(1f, view.m_inventoryBars[2].m_canvasGroup.alpha);
	}

	[Fact]
	public void TriggerTapTogglesThePanelAndAddingTheSameItemTwiceKeepsOne () {
		StartGame();
		EventSystem.Click(m_game.m_inventoryTrigger.gameObject);
		Assert.Equal(0f, PanelY());
		EventSystem.Click(m_game.m_inventoryTrigger.gameObject);
		Assert.Equal(-170f, PanelY());
		Assert.Equal("inventory_closed", m_game.m_inventoryTrigger.m_image.sprite.name);
		// Adding an item already held leaves the count at 2 and fires no add event.
		m_inv.AddInventory(m_inv.GetInventories()[0], true);
		Assert.Equal(2, m_inv.GetInventories().Count);
		Assert.Empty(m_added);
	}
}
