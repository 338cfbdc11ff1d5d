/*
 * Drives the game scene's purchase window through the store and the saved in-app data. Each test
 * starts the game with Play, sometimes after writing a settings or paid file first, opens the
 * window and clicks the buy button. UnityPurchasing.ApproveNextPurchase decides whether that click
 * succeeds. Both the in-memory version from Persisters and the version read back from the saved
 * file are checked, so a purchase only counts once it reaches both. Other tests check which taps
 * and puzzle skips open this window in place of their normal action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Norvelix;
using Xunit;

public class PurchaseTests : GameSceneTest {
	GameObject Window { get { return m_scene.m_purchaseWindow.gameObject; } }

	/// <summary>
	/// Reads the iap file back from the save folder, so it shows what was written rather than what
	/// is held in memory.
	/// </summary>
	string SavedIap () {
		return LoadFile<IapData>(BlythePersisters.m_iapName).GetIapVersion();
	}

	void ShowWindow () {
		// Thirty frames follow the show so the window's transition can finish before the tests
		// read or click it.
		m_scene.m_purchaseWindow.Show(true);
		EngineHost.Frames(30);
	}

	[Fact]
	public void PaidPurchaseUnlocksAndHidesWindow () {
		// A French language setting is saved before Play, so the window's texts come out in
		// French; the price is set on the scene settings and appears exactly as given.
		SettingsData settings = new SettingsData();
		settings.Lang = "fr";
		SaveFile(BlythePersisters.m_settingsName, settings);
		Play(scene => scene.m_settings.IAP_UNLOCK_PRICE = "2,99 €");
		ShowWindow();
		Assert.True(Window.activeSelf);
		Assert.Equal("Jeu complet", m_scene.m_purchaseWindow.m_titleText.text);
		Assert.StartsWith("Débloquez", m_scene.m_purchaseWindow.m_descText.text);
		Assert.Equal("2,99 €", m_scene.m_purchaseWindow.m_priceText.text);
		UnityPurchasing.ApproveNextPurchase();
		EventSystem.Click(m_scene.m_buyButton);
		Assert.Equal(IapData.IAP_PAID_VERSION, Persisters.GetIapData().GetIapVersion());
		Assert.Equal(IapData.IAP_PAID_VERSION, SavedIap());
		Assert.False(Window.activeSelf);
	}

	[Fact]
	public void PurchaseWorksInAReloadedGameScene () {
		Play();
		// The first scene goes to the main menu and its root is destroyed, with a frame for the
		// destruction to take effect, before a second scene is played in the same test.
		m_scene.m_sceneFlow.ToMainMenu();
		Object.Destroy(m_scene.m_root);
		EngineHost.Frame();
		Play();
		ShowWindow();
		UnityPurchasing.ApproveNextPurchase();
		EventSystem.Click(m_scene.m_buyButton);
		Assert.Equal(IapData.IAP_PAID_VERSION, Persisters.GetIapData().GetIapVersion());
		Assert.False(Window.activeSelf);
	}

	[Fact]
	public void DeclinedPurchaseChangesNothing () {
		Play();
		ShowWindow();
		// No ApproveNextPurchase comes before this click, so it is declined; after 5 frames both
		// versions are still free and the window stays open.
		EventSystem.Click(m_scene.m_buyButton);
		EngineHost.Frames(5);
		Assert.Equal(IapData.IAP_FREE_VERSION, Persisters.GetIapData().GetIapVersion());
		Assert.Equal(IapData.IAP_FREE_VERSION, SavedIap());
		Assert.True(Window.activeSelf);
	}

	[Theory]
	[InlineData(true, false, false)]
	[InlineData(true, true, true)]
	[InlineData(false, false, true)]
	public void NeedPurchaseConditionBlocksTapsWhileFree (bool iapOn, bool paid, bool opens) {
		if (paid)
			SavePaid();
		GameObject button = null;
		Play(scene => {
			scene.m_settings.IS_IAP_ON = iapOn;
			button = Child(scene.m_root, "FullGameOnly");
			CButtonScreenOpener opener = button.AddComponent<CButtonScreenOpener>();
			// Show is true here; the special screen lists the same id among its opener ids, and
			// that is what links the tap to it.
			opener.m_buttonData = new ButtonOpenerData("open_special", true);
			button.AddComponent<NeedPurchaseCondition>();
			scene.m_sceneController.m_buttons.Add(opener);
			scene.m_specialItemScreen.m_buttonOpenerIds.Add("open_special");
		});
		EventSystem.Click(button);
		Settle();
		Assert.Equal(opens, m_scene.m_specialItemScreen.gameObject.activeSelf);
		Assert.Equal(!opens, Window.activeSelf);
	}

	[Fact]
	public void SkipPuzzleWhileFreeOpensWindow () {
		// With the default settings and no saved purchase, a skip opens the purchase window rather
		// than the confirming alert, and the puzzle stays unsolved.
		Play();
		PuzzleEntity puzzle = m_scene.GetShownPuzzle();
		puzzle.GetComponentInChildren<PuzzleChecker>().SkipPuzzle();
		EngineHost.Frames(30);
		Assert.True(Window.activeSelf);
		Assert.False(m_scene.m_alertWindow.gameObject.activeSelf);
		Assert.False(puzzle.m_puzzleEntityData.m_hasSolved);
	}

	[Theory]
	[InlineData(true, true, true)]
	[InlineData(false, false, true)]
	[InlineData(true, true, false)]
	public void SkipPuzzleAsksThenSolvesOnYes (bool iapOn, bool paid, bool yes) {
		if (paid)
			SavePaid();
		Play(scene => scene.m_settings.IS_IAP_ON = iapOn);
		PuzzleEntity puzzle = m_scene.GetShownPuzzle();
		puzzle.GetComponentInChildren<PuzzleChecker>().SkipPuzzle();
		Assert.True(m_scene.m_alertWindow.gameObject.activeSelf);
		Assert.False(Window.activeSelf);
		EventSystem.Click(yes ? m_scene.m_alertWindow.m_yesButton : m_scene.m_alertWindow.m_noButton);
		EngineHost.Frames(30);
		Assert.False(m_scene.m_alertWindow.gameObject.activeSelf);
		Assert.Equal(yes, puzzle.m_puzzleEntityData.m_hasSolved);
	}
}
