/*
 * Tests the story text view of a full game scene. Adding a new inventory item, or matching a wrong
 * one, shows a message there. Shown waits 40 frames and returns the text only when the view is
 * fully visible, else null.
 */
using System.Collections.Generic;
using Norvelix;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StoryTextTests : EngineTest {
	GameScene m_game;

	void StartGame () {
		m_game = GameScene.Build(m_saveFolder);
		m_game.Activate();
		m_game.Settle();
	}

	string Shown () {
		EngineHost.Frames(40);
		StoryTextView view = m_game.m_storyText.m_storyTextView;
		return view.m_canvasGroup.alpha == 1f ? view.m_text.text : null;
	}

	[Fact]
	public void NewFindShowsPrefixAndName () {
		StartGame();
		Assert.Null(Shown());
		m_game.m_inventoryController.AddInventory(new InventoryUnitData("item_ring", "ring", "item_ring"), true);
		Assert.Equal("You found: a silver ring", Shown());
		Assert.Equal(new Color(0x34 / 255f, 0x98 / 255f, 0xdb / 255f), m_game.m_storyText.m_storyTextView.m_text.color);
		// After 240 more frames the message has faded fully out.
		EngineHost.Frames(240);
		Assert.Equal(0f, m_game.m_storyText.m_storyTextView.m_canvasGroup.alpha);
	}

	[Theory]
	[InlineData("wrong_item_1", "That does not fit here.")]
	[InlineData("", null)]
	public void WrongItemShowsItsOwnHintOrARandomOne (string hint, string text) {
		StartGame();
		// Clicking the first item of the first bar selects it so the match below has a selected
		// item.
		EventSystem.Click(m_game.m_inventoryView.m_inventoryBars[0].GetInventoryItemByIndex(0).gameObject);
		List<ExceptionalNeedInventory> exceptions = new List<ExceptionalNeedInventory> {
			new ExceptionalNeedInventory { m_inventoryId = "key", m_incorrectNotifId = hint }
		};
		// With a hint id, that text shows. With an empty id, one of the two general hints shows,
		// so the empty case only checks membership.
		m_game.m_inventoryController.MatchSelectedInventory(new List<string> { "ring" }, exceptions);
		if (text != null)
			Assert.Equal(text, Shown());
		else
			Assert.Contains(Shown(), new[] { "That does not fit here.", "Maybe something else." });
	}
}
