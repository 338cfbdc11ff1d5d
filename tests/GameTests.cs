/*
 * Drives the example game scene end to end. GameSceneTest builds the scene over the per-test save
 * folder and lets a test change it before activation. It then advances the scene through Settle
 * and simulated taps. Tests write save files with the same JSON serializer and file suffix the
 * game reads, so startup picks them up, and read them back afterwards to check what the game
 * wrote. SolveShown, Switch and PlayScene wrap the puzzle controller and the dialogue screen, so
 * each test reads as a series of player moves. PlayEditedScenes reruns startup against an edited
 * copy of the shipped resources.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Norvelix;
using Xunit;

/// <summary>
/// Base of the game tests: the example's game scene, started and played through taps, with a
/// fresh store and ad record.
/// </summary>
public abstract class GameSceneTest : EngineTest {
	/// <summary>
	/// Null until Play runs, so every helper that reads it (Persisters, Inventory, Puzzle, Settle,
	/// Switch) needs Play first.
	/// </summary>
	protected GameScene m_scene;
	protected readonly JsonDataSerializer m_serializer = new JsonDataSerializer();

	/// <summary>
	/// These statics outlive a test instance, so they are cleared here by reflection. If a field
	/// name stops matching, GetField returns null and the SetValue call throws before any test
	/// runs.
	/// </summary>
	protected GameSceneTest () {
		foreach (string name in new[] { "_storeController", "_storeExtensionProvider" })
			typeof(UnityStoreAdapter).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// Clears the interstitial record, so ShownCount in the ad tests counts only this test's
		// scene moves.
		InterstitialAd.ResetRecord();
	}

	protected BlythePersisters Persisters { get { return m_scene.m_persisters; } }

	/// <summary>
	/// setUp runs after Build but before Activate, so it can change settings or the prefabs the
	/// scene reads at startup. For example, the ads flag or an extra glow transition on the toggle
	/// puzzle.
	/// </summary>
	protected void Play (Action<GameScene> setUp = null) {
		m_scene = GameScene.Build(m_saveFolder);
		if (null != setUp)
			setUp(m_scene);
		m_scene.Activate();
		Settle();
	}

	/// <summary>
	/// Settles, plus the frame in which the puzzle controller drops its finished transitions.
	/// </summary>
	protected void Settle () {
		m_scene.Settle();
		EngineHost.Frame();
	}

	/// <summary>
	/// Writes to the same folder persistentDataPath points at, with the game's file suffix, so a
	/// file saved before Play is what startup loads.
	/// </summary>
	protected void SaveFile<T> (string name, T data) {
		m_serializer.Save(data, Path.Combine(m_saveFolder, name + BlytheConstants.SAVED_FILE_FORMAT));
	}

	protected T LoadFile<T> (string name) {
		return m_serializer.Load<T>(Path.Combine(m_saveFolder, name + BlytheConstants.SAVED_FILE_FORMAT));
	}

	/// <summary>
	/// Only the scene index and the played-scene counter are set; every other field keeps the
	/// default of a new BlythePlayerData.
	/// </summary>
	protected void SavePlayer (int scene, int countPlayed = 0) {
		BlythePlayerData player = new BlythePlayerData();
		player.m_currentScene = scene;
		player.m_countPlayedScene = countPlayed;
		SaveFile(BlythePersisters.m_playerDataName, player);
	}

	protected void SavePaid () {
		IapData iap = new IapData();
		iap.SetPaidIapVersion();
		SaveFile(BlythePersisters.m_iapName, iap);
	}

	/// <summary>
	/// Ids joined by single spaces in inventory order, e.g. "key letter" at the first start, or ""
	/// when the inventory is empty.
	/// </summary>
	protected string Inventory () {
		return string.Join(" ", m_scene.m_inventoryController.GetInventories().Select(x => x.m_inventoryId));
	}

	/// <summary>
	/// Searches only the current scene's puzzles and returns null for an id that is not there, so a
	/// caller must switch scenes first (as the reset test does with SetCurrentScene(1)).
	/// </summary>
	protected PuzzleEntityData Puzzle (string id) {
		return Persisters.CurrentScene.m_puzzleEntitiesData.Find(x => x.m_id == id);
	}

	/// <summary>
	/// Taps the units the shown puzzle wants selected and runs frames until it is solved.
	/// </summary>
	protected void SolveShown () {
		Assert.True(m_scene.SolveShownPuzzle().m_puzzleEntityData.m_hasSolved);
	}

	protected void Switch (string id) {
		m_scene.m_puzzleController.SwitchPuzzleEntity(id);
		Settle();
	}

	/// <summary>
	/// Solves every puzzle of the scene and taps the dialogue through to the next scene.
	/// </summary>
	protected void PlayScene () {
		// Remembered so that the dialogue loop below can stop as soon as the scene index moves on.
		int index = Persisters.CurrentScene.m_sceneIndex;
		// Capped at 40 rounds so that a stuck scene fails instead of hanging. Each round solves
		// the shown puzzle, switches to the first unsolved one in list order, and settles. A scene
		// with no puzzles never enters the loop, because its step is not PuzzleScreen.
		for (int i = 0; i < 40 && m_scene.GetCurrentStep() == "PuzzleScreen"; i++) {
			SolveShown();
			PuzzleEntityData next = Persisters.CurrentScene.m_puzzleEntitiesData.Find(x => !x.m_hasSolved);
			if (null != next)
				m_scene.m_puzzleController.SwitchPuzzleEntity(next.m_id);
			m_scene.Settle();
		}
		// The first child of the dialogue screen is the object that takes the advancing taps.
		GameObject dialogBody = m_scene.m_dialogScreen.transform.GetChild(0).gameObject;
		// Taps until the scene index changes or the Ending scene replaces the game scene. Every
		// round asserts the dialogue step, so a scene that leaves DialogScreen without advancing
		// fails here.
		for (int i = 0; i < 40 && Persisters.CurrentScene.m_sceneIndex == index && SceneManager.GetActiveScene().name == GameScene.SCENE_NAME; i++) {
			Assert.Equal("DialogScreen", m_scene.GetCurrentStep());
			EventSystem.Click(dialogBody);
			m_scene.Settle();
		}
	}

}

public class GameTests : GameSceneTest {
	[Fact]
	public void StartCreatesSavesAndShowsFirstPuzzle () {
		Play();
		// All five save files must exist after the first start, even though none were written
		// beforehand.
		foreach (string name in new[] { "playerdata", "settingsdata", "inventories", "diarybook", "iapdata" })
			Assert.True(File.Exists(Path.Combine(m_saveFolder, name + BlytheConstants.SAVED_FILE_FORMAT)), name);
		Assert.Equal("attic", Persisters.CurrentScene.m_sceneId);
		Assert.Equal("PuzzleScreen", m_scene.GetCurrentStep());
		Assert.Equal("attic_lamps", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
		Assert.Equal("key letter", Inventory());
		Assert.True(m_scene.m_inventoryView.m_hud.activeSelf);
	}

	[Fact]
	public void StartResumesSavedSceneAndSettings () {
		SavePlayer(1);
		SettingsData settings = new SettingsData();
		settings.Lang = "fr";
		SaveFile(BlythePersisters.m_settingsName, settings);
		SavePaid();
		Play();
		Assert.Equal("garden", Persisters.CurrentScene.m_sceneId);
		Assert.Equal("garden_gate", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
		Assert.Equal("fr", Persisters.GetSettingsData().Lang);
		Assert.Equal(IapData.IAP_PAID_VERSION, Persisters.GetIapData().GetIapVersion());
	}

	[Fact]
	public void StartReplacesUnreadableSave () {
		// Invalid JSON in the player file: startup must fall back to scene 0 and overwrite the
		// file with valid data.
		File.WriteAllText(Path.Combine(m_saveFolder, BlythePersisters.m_playerDataName + BlytheConstants.SAVED_FILE_FORMAT), "{ not json");
		Play();
		Assert.Equal("attic", Persisters.CurrentScene.m_sceneId);
		Assert.Equal(0, LoadFile<BlythePlayerData>(BlythePersisters.m_playerDataName).m_currentScene);
	}

	[Fact]
	public void SaveAllWritesEveryFile () {
		Play();
		Persisters.GetPlayerData().m_hasPlayedIntro = true;
		Persisters.GetSettingsData().Lang = "it";
		Persisters.GetIapData().SetPaidIapVersion();
		Persisters.SaveAll();
		Assert.True(LoadFile<BlythePlayerData>(BlythePersisters.m_playerDataName).m_hasPlayedIntro);
		Assert.Equal("it", LoadFile<SettingsData>(BlythePersisters.m_settingsName).Lang);
		Assert.Equal(IapData.IAP_PAID_VERSION, LoadFile<IapData>(BlythePersisters.m_iapName).GetIapVersion());
		// Two entries, key and letter, the starting inventory of the attic.
		Assert.Equal(2, LoadFile<InventoryData>(BlythePersisters.m_inventoryName).m_inventories.Count);
	}

	[Fact]
	public void ResetGameDataKeepsSettingsAndPurchase () {
		SavePlayer(1);
		SavePaid();
		Play();
		Persisters.GetSettingsData().Lang = "es";
		Persisters.SaveAll();
		// Changed in memory after the save, so the check below shows that ResetGameData discards
		// unsaved puzzle state as well.
		Puzzle("garden_gate").m_hasSolved = true;
		Persisters.ResetGameData();
		Assert.Equal("attic", Persisters.CurrentScene.m_sceneId);
		// Switches back to the garden only to inspect its puzzle, since Puzzle looks in the
		// current scene alone.
		Persisters.SetCurrentScene(1);
		Assert.False(Puzzle("garden_gate").m_hasSolved);
		Assert.Equal(0, LoadFile<BlythePlayerData>(BlythePersisters.m_playerDataName).m_currentScene);
		Assert.Empty(LoadFile<InventoryData>(BlythePersisters.m_inventoryName).m_inventories);
		Assert.Equal("es", LoadFile<SettingsData>(BlythePersisters.m_settingsName).Lang);
		Assert.Equal(IapData.IAP_PAID_VERSION, LoadFile<IapData>(BlythePersisters.m_iapName).GetIapVersion());
		// The purchase survives the reset both in the file and in memory.
		Assert.Equal(IapData.IAP_PAID_VERSION, Persisters.GetIapData().GetIapVersion());
	}

	[Fact]
	public void ResetInventoryDataEmptiesItAndItsFile () {
		Play();
		Persisters.SaveAll();
		Persisters.ResetInventoryData();
		Assert.Empty(Persisters.GetInventoryData().m_inventories);
		Assert.Empty(LoadFile<InventoryData>(BlythePersisters.m_inventoryName).m_inventories);
	}

	[Fact]
	public void ToMainMenuSavesClearsInventoryAndReloadsScenes () {
		Play();
		// Solving first means that the unsolved attic_lamps at the end shows the scene data was
		// reloaded, not kept.
		SolveShown();
		Persisters.GetPlayerData().m_hasPlayedIntro = true;
		m_scene.m_sceneFlow.ToMainMenu();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.True(LoadFile<BlythePlayerData>(BlythePersisters.m_playerDataName).m_hasPlayedIntro);
		Assert.Empty(Persisters.GetInventoryData().m_inventories);
		Assert.Empty(LoadFile<InventoryData>(BlythePersisters.m_inventoryName).m_inventories);
		Assert.False(Puzzle("attic_lamps").m_hasSolved);
	}

	[Fact]
	public void ScenesPlayInOrderToTheEnding () {
		Play();
		PlayScene();
		Assert.Equal("garden", Persisters.CurrentScene.m_sceneId);
		Assert.Equal("PuzzleScreen", m_scene.GetCurrentStep());
		Assert.Equal("garden_gate", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
		Assert.Equal("ring", Inventory());
		// The file already records scene 1 after the first move, before the garden is played.
		Assert.Equal(1, LoadFile<BlythePlayerData>(BlythePersisters.m_playerDataName).m_currentScene);
		PlayScene();
		Assert.Equal("Ending", SceneManager.GetActiveScene().name);
		// At the ending the inventory is empty, and the player data stays at 1, the last scene
		// index, instead of moving past it.
		Assert.Equal("", Inventory());
		Assert.Equal(1, Persisters.GetPlayerData().m_currentScene);
	}

	[Fact]
	public void SceneWithoutPuzzlesStartsAtTheDialogue () {
		Play();
		// Empties the garden's puzzle list in memory and returns to the attic. The following
		// SetNextScene then enters a garden that has nothing to solve and starts at its dialogue.
		Persisters.SetCurrentScene(1);
		Persisters.CurrentScene.m_puzzleEntitiesData.Clear();
		Persisters.SetCurrentScene(0);
		m_scene.m_sceneFlow.SetNextScene();
		m_scene.Settle();
		Assert.Equal("DialogScreen", m_scene.GetCurrentStep());
		Assert.Equal("Grandpa", m_scene.m_dialogManager.m_dialogEntities[1].m_actorName.text);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	[InlineData(false, false)]
	public void ScenesWithOnlyPuzzlesOnlyDialogueOrNeitherPlayToTheEnding (bool puzzles, bool dialogues) {
		// The edit applies to every scene file. The three rows cover puzzles only, dialogue only,
		// and neither, and the shipped data already covers both.
		PlayEditedScenes(scene => {
			if (!puzzles)
				scene.m_puzzleEntitiesData.Clear();
			if (!dialogues)
				scene.m_dialogues.Clear();
		});
		// At most two scenes are played, stopping early once the Ending scene is active.
		for (int i = 0; i < 2 && SceneManager.GetActiveScene().name == GameScene.SCENE_NAME; i++)
			PlayScene();
		Assert.Equal("Ending", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void FirstUnsolvedPuzzleShowsWhenTheFirstListedIsSolved () {
		// Only attic_lamps starts solved, so the next listed puzzle, attic_shutters, is the one
		// shown.
		PlayEditedScenes(scene => scene.m_puzzleEntitiesData.ForEach(x => x.m_hasSolved = x.m_id == "attic_lamps"));
		Assert.Equal("attic_shutters", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
	}

	[Fact]
	public void PuzzlesOnlySceneFlushesItsPuzzlesBeforeTheNextScenesShareAnId () {
		// The attic loses its dialogue, and the garden's first puzzle takes the id attic_lamps, so
		// both scenes hold a puzzle with the same id.
		PlayEditedScenes(scene => {
			if (scene.m_sceneIndex == 0)
				scene.m_dialogues.Clear();
			else
				scene.m_puzzleEntitiesData[0].m_id = "attic_lamps";
		});
		SolveShown();
		Switch("attic_shutters");
		SolveShown();
		Settle();
		Assert.Equal("garden", Persisters.CurrentScene.m_sceneId);
		// A single puzzle object under the parent, and it is unsolved. So the attic's entities
		// were gone before the garden's were built, and the solved state of the shared id did not
		// carry over.
		Assert.Equal(1, m_scene.m_puzzleParent.transform.childCount);
		Assert.False(m_scene.GetShownPuzzle().m_puzzleEntityData.m_hasSolved);
	}

	[Fact]
	public void DialogueTapsDuringTheScreenTransitionAreIgnored () {
		Play();
		SolveShown();
		Switch("attic_shutters");
		SolveShown();
		// Up to 600 frames, until the dialogue screen turns on while the screen transition is
		// still running.
		for (int i = 0; i < 600 && !m_scene.m_dialogScreen.gameObject.activeSelf; i++)
			EngineHost.Frame();
		Assert.True(m_scene.m_sceneController.IsTransitioning());
		for (int i = 0; i < 6; i++)
			Assert.True(EventSystem.Click(m_scene.m_dialogScreen.transform.GetChild(0).gameObject));
		m_scene.Settle();
		Assert.Equal(0, Persisters.CurrentScene.m_sceneIndex);
		Assert.Equal("DialogScreen", m_scene.GetCurrentStep());
	}

	/// <summary>
	/// Plays from a copy of the shipped data whose scenes edit has changed.
	/// </summary>
	private void PlayEditedScenes (Action<BlytheSceneData> edit) {
		// Copies the whole shipped Resources folder under the save folder, then rewrites each
		// scene JSON there through edit. dataPath points at the copy only while Play loads it. The
		// finally restores the shipped path even if Play throws.
		string dataPath = Application.dataPath;
		string shipped = Path.Combine(dataPath, "Resources");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine(m_saveFolder, "Resources", Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		foreach (string file in Directory.GetFiles(Path.Combine(m_saveFolder, "Resources", BlytheConstants.SAVED_DATA_FOLDER, "scenedata"))) {
			BlytheSceneData scene = JsonUtility.FromJson<BlytheSceneData>(File.ReadAllText(file));
			edit(scene);
			File.WriteAllText(file, JsonUtility.ToJson(scene));
		}
		try {
			Application.dataPath = m_saveFolder;
			Play();
		} finally {
			Application.dataPath = dataPath;
		}
	}

	[Fact]
	public void PuzzlesSwitchAndLeaveWithTheScreen () {
		Play();
		// The attic builds one object for each of its two puzzles.
		Assert.Equal(2, m_scene.m_puzzleParent.transform.childCount);
		SolveShown();
		Switch("attic_shutters");
		Assert.Equal("attic_shutters", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
		PuzzleEntity shutters = m_scene.GetShownPuzzle();
		// Solving here uses frames instead of Settle, so the checks below catch the moment right
		// after solving. The HUD is hidden and both puzzle objects still exist, and they are
		// removed only once the flow reaches the dialogue.
		foreach (ToggleUnit unit in shutters.GetComponentsInChildren<ToggleUnit>().Where(x => x.m_shouldSelected))
			EventSystem.Click(unit.gameObject);
		for (int i = 0; i < 600 && !shutters.m_puzzleEntityData.m_hasSolved; i++)
			EngineHost.Frame();
		Assert.False(m_scene.m_inventoryView.m_hud.activeSelf);
		Assert.Equal(2, m_scene.m_puzzleParent.transform.childCount);
		m_scene.Settle();
		Assert.Equal("DialogScreen", m_scene.GetCurrentStep());
		Assert.Equal(0, m_scene.m_puzzleParent.transform.childCount);
	}

	[Theory]
	[InlineData("attic_lamps", "attic_shutters")]
	[InlineData("attic_shutters", "attic_lamps")]
	public void SolvedPuzzleReopensOnlyWhenAlwaysAccessible (string solved, string other) {
		Play();
		Switch(solved);
		SolveShown();
		Switch(other);
		Switch(solved);
		Assert.Equal("attic_shutters", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
	}

	[Fact]
	public void SwitchRefusedWhileBusyOrInTransition () {
		// Adds a faded Glow child to the toggle puzzle prefab and makes it a post-solve transition
		// object of its checker, so solving leaves the puzzle busy for a while.
		Play(scene => {
			GameObject prefab = Resources.Load<GameObject>("PuzzlePrefabs/" + GameScene.TOGGLE_PUZZLE);
			GameObject glow = Child(prefab, "Glow");
			glow.AddComponent<CanvasGroup>();
			glow.AddComponent<Transitionable>().m_transitionObjects.Add(GameScene.Fade(glow, "OnSolved", 0f, 1f));
			prefab.GetComponentsInChildren<PuzzleChecker>(true)[0].m_postTransitionableObjects.Add(glow);
		});
		// Two switches without settling: the second is refused while the first one's transition
		// runs.
		m_scene.m_puzzleController.SwitchPuzzleEntity("attic_shutters");
		m_scene.m_puzzleController.SwitchPuzzleEntity("attic_lamps");
		m_scene.Settle();
		Assert.Equal("attic_shutters", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);

		PuzzleEntity shutters = m_scene.GetShownPuzzle();
		foreach (ToggleUnit unit in shutters.GetComponentsInChildren<ToggleUnit>().Where(x => x.m_shouldSelected))
			EventSystem.Click(unit.gameObject);
		// Runs frames until the solved puzzle reports busy. A switch during that time is refused,
		// and the same switch succeeds once busy ends.
		for (int i = 0; i < 600 && !shutters.IsBusy(); i++)
			EngineHost.Frame();
		Assert.True(shutters.IsBusy());
		Switch("attic_lamps");
		Assert.Equal("attic_shutters", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
		for (int i = 0; i < 600 && shutters.IsBusy(); i++)
			EngineHost.Frame();
		Switch("attic_lamps");
		Assert.Equal("attic_lamps", m_scene.GetShownPuzzle().m_puzzleEntityData.m_id);
	}

	[Fact]
	public void SpecialItemShowsUntilItsScreenCloses () {
		Play();
		// The letter has a special item and the key has none, which is the difference between this
		// test and the next.
		InventoryItem letter = m_scene.m_inventoryView.GetComponentsInChildren<InventoryItem>(true).First(x => x.GetInventoryId() == "letter");
		EventSystem.Click(letter.gameObject);
		m_scene.Settle();
		Assert.True(m_scene.m_specialItemScreen.gameObject.activeSelf);
		Assert.True(m_scene.m_specialItemController.m_specialItems[0].gameObject.activeSelf);
		Assert.Equal("letter", m_scene.m_inventoryController.GetSelectedInventory());
		EventSystem.Click(m_scene.m_closeSpecialItemButton.gameObject);
		m_scene.Settle();
		Assert.False(m_scene.m_specialItemScreen.gameObject.activeSelf);
		Assert.Equal("", m_scene.m_inventoryController.GetSelectedInventory());
		Assert.False(letter.m_border.enabled);
	}

	[Fact]
	public void ItemWithoutSpecialItemOpensNoScreen () {
		Play();
		InventoryItem key = m_scene.m_inventoryView.GetComponentsInChildren<InventoryItem>(true).First(x => x.GetInventoryId() == "key");
		EventSystem.Click(key.gameObject);
		m_scene.Settle();
		Assert.False(m_scene.m_specialItemScreen.gameObject.activeSelf);
		Assert.Equal("key", m_scene.m_inventoryController.GetSelectedInventory());
	}

	[Fact]
	public void InterstitialShowsOnThirdSceneMove () {
		// Two moves are already counted, so completing the attic is the third. It shows one
		// interstitial and resets the counter to 0.
		SavePlayer(0, 2);
		Play();
		PlayScene();
		Assert.Equal(1, InterstitialAd.ShownCount);
		Assert.Equal(0, Persisters.GetPlayerData().m_countPlayedScene);
	}

	[Theory]
	[InlineData(true, 1, 0, 2)]
	[InlineData(false, 2, 0, 0)]
	public void InterstitialWaitsForThirdMoveWithAdsOn (bool adsOn, int countBefore, int shown, int countAfter) {
		SavePlayer(0, countBefore);
		Play(scene => scene.m_settings.IS_ADS_ON = adsOn);
		m_scene.m_sceneFlow.SetNextScene();
		Assert.Equal(shown, InterstitialAd.ShownCount);
		Assert.Equal(countAfter, LoadFile<BlythePlayerData>(BlythePersisters.m_playerDataName).m_countPlayedScene);
	}
}
