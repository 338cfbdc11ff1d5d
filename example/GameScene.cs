using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Norvelix;

/// <summary>
/// Stands in for the engine loading the game scene: builds the scene's objects in code, as the
/// scene file would hold them, and registers the puzzle prefabs the shipped scene data names.
/// Build leaves the scene inactive so fields can still be changed; Activate wakes it, and the
/// first frame after that starts the game (engine systems, then the controllers).
/// </summary>
public class GameScene {
	public const string SCENE_NAME = "Game";
	public const string TOGGLE_PUZZLE = "TogglePuzzle";
	public const string SPECIAL_ITEM_SCREEN = "SpecialItemScreen";
	public const string CLOSE_SPECIAL_ITEM = "close_special_item";

	public GameObject m_root;
	public BlytheSettings m_settings;
	public GameEngine m_gameEngine;
	public BlythePersisters m_persisters;
	public BlytheGameStarter m_starter;
	public CSceneController m_sceneController;
	public BlytheSceneController m_sceneFlow;
	public CScreen m_puzzleScreen;
	public BlythePuzzleController m_puzzleController;
	public GameObject m_puzzleParent;
	public InventoryController m_inventoryController;
	public InventoryView m_inventoryView;
	public InventoryTrigger m_inventoryTrigger;
	public StoryTextController m_storyText;
	public CScreen m_specialItemScreen;
	public BlytheSpecialItemController m_specialItemController;
	public CButtonScreenOpener m_closeSpecialItemButton;
	public CScreen m_dialogScreen;
	public BlytheDialogController m_dialogController;
	public DialogManager m_dialogManager;
	public BlythePurchaseWindow m_purchaseWindow;
	public GameObject m_buyButton;
	public GameObject m_closePurchaseButton;
	public AlertWindow m_alertWindow;

	/// <summary>
	/// Points the save folder at saveFolder, registers the prefabs and builds the whole scene under
	/// an inactive root.
	/// </summary>
	public static GameScene Build (string saveFolder) {
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		EngineHost.RegisterPrefab("PuzzlePrefabs/" + TOGGLE_PUZZLE, BuildTogglePuzzle(new bool[] { true, false, true }));

		GameScene scene = new GameScene();
		scene.m_root = new GameObject(SCENE_NAME);
		scene.m_root.SetActive(false);
		scene.BuildSystems();
		scene.BuildScreens();
		scene.BuildControllers();
		return scene;
	}

	/// <summary>
	/// Wakes the scene, hooks up the inventory slots the bars made in their Awake (the scene's
	/// slot prefab would carry that tap) and records the scene as loaded. The next frame starts it.
	/// </summary>
	public void Activate () {
		m_root.SetActive(true);
		foreach (InventoryBar bar in m_inventoryView.m_inventoryBars) {
			foreach (InventoryItem item in bar.GetComponentsInChildren<InventoryItem>(true)) {
				InventoryItem slot = item;
				new TapController(slot.gameObject).AddTapEvent(ev => slot.OnSelect());
			}
		}
		SceneManager.LoadScene(SCENE_NAME);
	}

	/// <summary>
	/// Runs frames until neither the screens nor the shown puzzle are in a transition.
	/// </summary>
	public void Settle (int maxFrames = 600) {
		for (int i = 0; i < maxFrames; i++) {
			EngineHost.Frame();
			PuzzleEntity shown = GetShownPuzzle();
			bool puzzleBusy = shown != null && shown.GetTransitionable().IsPlayingAny();
			if (!m_sceneController.IsTransitioning() && !puzzleBusy)
				return;
		}
	}

	/// <summary>
	/// The id of the step whose screen is shown, or empty.
	/// </summary>
	public string GetCurrentStep () {
		foreach (GameObject obj in m_sceneFlow.m_gameStepObjects) {
			string id = obj.GetComponent<IGameStep>().GetStepId();
			CScreen screen = m_sceneController.m_screens.Find(x => x.m_screenId == id);
			if (screen && screen.gameObject.activeSelf)
				return id;
		}
		return string.Empty;
	}

	/// <summary>
	/// Taps the units the shown toggle puzzle wants selected and runs frames until it is solved
	/// (at most ten seconds); returns that puzzle.
	/// </summary>
	public PuzzleEntity SolveShownPuzzle () {
		PuzzleEntity puzzle = GetShownPuzzle();
		foreach (ToggleUnit unit in puzzle.GetComponentsInChildren<ToggleUnit>()) {
			if (unit.m_shouldSelected)
				EventSystem.Click(unit.gameObject);
		}
		for (int i = 0; i < 600 && !puzzle.m_puzzleEntityData.m_hasSolved; i++)
			EngineHost.Frame();
		return puzzle;
	}

	/// <summary>
	/// The puzzle drawn on top: the puzzle controller moves the shown one to the last sibling.
	/// </summary>
	public PuzzleEntity GetShownPuzzle () {
		Transform parent = m_puzzleParent.transform;
		for (int i = parent.childCount - 1; i >= 0; i--) {
			PuzzleEntity entity = parent.GetChild(i).GetComponent<PuzzleEntity>();
			if (entity && entity.gameObject.activeSelf)
				return entity;
		}
		return null;
	}

	#region Scene objects

	private void BuildSystems () {
		m_settings = Child(m_root, "Settings").AddComponent<BlytheSettings>();

		GameObject systems = Child(m_root, "Systems");
		m_persisters = systems.AddComponent<BlythePersisters>();
		systems.AddComponent<BlytheStoreManager>();
		systems.AddComponent<ParticleManager>().m_particles = new List<ParticleUnit>();
		systems.AddComponent<AudioManager>();
		systems.AddComponent<TextureManager>();
		systems.AddComponent<AdSystem>().m_interstitialAdUnitId = "interstitial";

		GameObject alert = Child(m_root, "AlertWindow");
		m_alertWindow = alert.AddComponent<AlertWindow>();
		m_alertWindow.m_text = Label(alert, "Text");
		m_alertWindow.m_yesButton = Button(alert, "Yes");
		m_alertWindow.m_noButton = Button(alert, "No");
		systems.AddComponent<AlertManager>().m_alertWindow = m_alertWindow;

		// Show() switches the window object itself on and off, so it starts hidden.
		GameObject window = Child(m_root, "PurchaseWindow");
		window.SetActive(false);
		m_purchaseWindow = window.AddComponent<BlythePurchaseWindow>();
		m_purchaseWindow.m_windowObject = window;
		AddFades(window, "OnShow", null);
		m_purchaseWindow.m_titleText = Label(window, "Title");
		m_purchaseWindow.m_descText = Label(window, "Desc");
		m_purchaseWindow.m_priceText = Label(window, "Price");
		m_buyButton = Button(window, "Buy");
		new TapController(m_buyButton).AddTapEvent(ev => m_purchaseWindow.UnlockAll());
		m_closePurchaseButton = Button(window, "Close");
		new TapController(m_closePurchaseButton).AddTapEvent(ev => m_purchaseWindow.Show(false));

		m_gameEngine = Child(m_root, "Engine").AddComponent<GameEngine>();
		m_gameEngine.m_systemObjects = new List<GameObject>() { systems, window };
	}

	private void BuildScreens () {
		GameObject flow = Child(m_root, "SceneFlow");
		m_sceneController = flow.AddComponent<CSceneController>();

		GameObject puzzleBody;
		m_puzzleScreen = Screen(m_root, "PuzzleScreen", true, out puzzleBody);
		m_puzzleParent = Child(puzzleBody, "Puzzles");
		m_puzzleController = m_puzzleScreen.gameObject.AddComponent<BlythePuzzleController>();
		m_puzzleController.m_puzzleParent = m_puzzleParent;
		m_puzzleScreen.m_screenListenerObjects.Add(m_puzzleScreen.gameObject);

		GameObject specialBody;
		m_specialItemScreen = Screen(m_root, SPECIAL_ITEM_SCREEN, false, out specialBody);
		m_specialItemScreen.m_buttonOpenerIds.Add(CLOSE_SPECIAL_ITEM);
		m_specialItemController = m_specialItemScreen.gameObject.AddComponent<BlytheSpecialItemController>();
		m_specialItemController.m_sceneController = m_sceneController;
		m_specialItemScreen.m_screenListenerObjects.Add(m_specialItemScreen.gameObject);
		GameObject letter = Child(specialBody, "letter");
		letter.AddComponent<Image>();
		BlytheSpecialItem specialItem = letter.AddComponent<BlytheSpecialItem>();
		specialItem.m_id = "letter";
		m_specialItemController.m_specialItems.Add(specialItem);
		m_closeSpecialItemButton = Button(specialBody, "Close").AddComponent<CButtonScreenOpener>();
		m_closeSpecialItemButton.m_buttonData = new ButtonOpenerData(CLOSE_SPECIAL_ITEM, false);

		// The dialogue screen follows the puzzles; a tap on it moves the dialogue on. Two speaker
		// slots; each dialogue's actors take them in order.
		GameObject dialogBody;
		m_dialogScreen = Screen(m_root, "DialogScreen", true, out dialogBody);
		m_dialogController = m_dialogScreen.gameObject.AddComponent<BlytheDialogController>();
		m_dialogManager = dialogBody.AddComponent<DialogManager>();
		m_dialogManager.m_duration = 1f;
		m_dialogController.m_dialogManager = m_dialogManager;
		for (int i = 0; i < 2; i++) {
			GameObject slot = Child(dialogBody, "Speaker" + i);
			DialogEntity entity = slot.AddComponent<DialogEntity>();
			entity.m_actorImage = Child(slot, "Actor").AddComponent<Image>();
			entity.m_actorName = Label(slot, "Name");
			entity.m_text = Label(slot, "Line");
			m_dialogManager.m_dialogEntities.Add(entity);
		}
		new TapController(dialogBody).AddTapEvent(ev => m_dialogController.NextDialog());

		m_sceneController.m_screens.Add(m_puzzleScreen);
		m_sceneController.m_screens.Add(m_dialogScreen);
		m_sceneController.m_screens.Add(m_specialItemScreen);
		m_sceneController.m_buttons.Add(m_closeSpecialItemButton);

		m_sceneFlow = flow.AddComponent<BlytheSceneController>();
		m_sceneFlow.m_sceneController = m_sceneController;
		m_sceneFlow.m_gameStepObjects.Add(m_puzzleScreen.gameObject);
		m_sceneFlow.m_gameStepObjects.Add(m_dialogScreen.gameObject);
	}

	private void BuildControllers () {
		GameObject hud = Child(m_root, "Hud");
		GameObject panel = Child(hud, "Inventory");
		m_inventoryView = panel.AddComponent<InventoryView>();
		m_inventoryView.m_rectTransform = (RectTransform)panel.transform;
		m_inventoryView.m_hud = hud;
		m_inventoryView.m_specialItemController = m_specialItemController;
		m_inventoryView.m_inventoryBars = new List<InventoryBar>();
		GameObject slotPrefab = BuildInventorySlot();
		for (int i = 0; i < 2; i++)
			AddInventoryBar(slotPrefab);
		GameObject trigger = Child(panel, "Trigger");
		m_inventoryTrigger = trigger.AddComponent<InventoryTrigger>();
		m_inventoryTrigger.m_image = trigger.AddComponent<Image>();
		m_inventoryTrigger.m_sprites.Add(Resources.Load<Sprite>("sprites/inventory_closed"));
		m_inventoryTrigger.m_sprites.Add(Resources.Load<Sprite>("sprites/inventory_open"));
		m_inventoryView.m_inventoryTrigger = m_inventoryTrigger;
		m_inventoryController = panel.AddComponent<InventoryController>();
		m_inventoryController.m_inventoryView = m_inventoryView;

		GameObject story = Child(m_root, "StoryText");
		StoryTextView storyView = story.AddComponent<StoryTextView>();
		storyView.m_canvasGroup = story.AddComponent<CanvasGroup>();
		storyView.m_text = Label(story, "Text");
		m_storyText = story.AddComponent<StoryTextController>();
		m_storyText.m_storyTextView = storyView;
		m_storyText.m_incorrectNotifIds = new string[] { "wrong_item_1", "wrong_item_2" };

		// The scene controller comes last: its init starts the scene and adds its inventory.
		m_starter = Child(m_root, "Starter").AddComponent<BlytheGameStarter>();
		m_starter.m_gameEngine = m_gameEngine;
		m_starter.m_gameControllerObjects.Add(panel);
		m_starter.m_gameControllerObjects.Add(story);
		m_starter.m_gameControllerObjects.Add(m_sceneFlow.gameObject);
	}

	/// <summary>
	/// A screen under parent that fades its body in and out; it starts hidden and hides when it has
	/// faded out.
	/// </summary>
	public static CScreen Screen (GameObject parent, string id, bool oneAtATime, out GameObject body) {
		GameObject obj = Child(parent, id);
		obj.SetActive(false);
		body = Child(obj, "Body");
		AddFades(body, "OnAppear", "OnDisappear");
		TransitionableContainer container = obj.AddComponent<TransitionableContainer>();
		container.m_transitionableObjects.Add(body);
		CScreen screen = obj.AddComponent<CScreen>();
		screen.m_screenId = id;
		screen.m_isOneAtATime = oneAtATime;
		screen.m_hideOnDisappear = true;
		screen.m_transitionable = container;
		return screen;
	}

	/// <summary>
	/// A new last page of the inventory, filling its slots from slotPrefab when it wakes.
	/// </summary>
	public InventoryBar AddInventoryBar (GameObject slotPrefab) {
		GameObject barObj = Child(m_inventoryView.gameObject, "Bar" + m_inventoryView.m_inventoryBars.Count);
		InventoryBar bar = barObj.AddComponent<InventoryBar>();
		bar.m_canvasGroup = barObj.AddComponent<CanvasGroup>();
		bar.m_inventoryItemPrefab = slotPrefab;
		m_inventoryView.m_inventoryBars.Add(bar);
		return bar;
	}
	#endregion

	#region Prefabs

	/// <summary>
	/// A toggle puzzle: one unit per entry of shouldSelect, solved when exactly the units marked
	/// true are selected.
	/// </summary>
	private static GameObject BuildTogglePuzzle (bool[] shouldSelect) {
		GameObject root = new GameObject(TOGGLE_PUZZLE);
		root.SetActive(false);
		PuzzleEntity entity = root.AddComponent<PuzzleEntity>();
		entity.m_puzzleEntityData = new PuzzleEntityData(TOGGLE_PUZZLE, TOGGLE_PUZZLE, false);
		entity.m_transitionableComponent = AddFades(root, "OnAppearPuzzle", "OnDisappearPuzzle");

		GameObject toggles = Child(root, "Toggles");
		PuzzleToggleable puzzle = toggles.AddComponent<PuzzleToggleable>();
		puzzle.m_puzzleGeneratorData = new PuzzleGeneratorData("toggles", false);
		entity.m_puzzleGeneratorObjects.Add(toggles);
		for (int i = 0; i < shouldSelect.Length; i++) {
			GameObject unitObj = Child(toggles, "Unit" + i);
			Image image = unitObj.AddComponent<Image>();
			Transitionable transitionable = unitObj.AddComponent<Transitionable>();
			transitionable.m_transitionObjects.Add(Tint(unitObj, image, "OnSelect", new Color(1f, 0.8f, 0.2f)));
			transitionable.m_transitionObjects.Add(Tint(unitObj, image, "OnUnselect", Color.white));
			ToggleUnit unit = unitObj.AddComponent<ToggleUnit>();
			unit.m_shouldSelected = shouldSelect[i];
			// Listed, not gathered: a puzzle that starts hidden has no active children to find.
			puzzle.m_toggleUnits.Add(unit);
		}
		return root;
	}

	private static GameObject BuildInventorySlot () {
		GameObject root = new GameObject("InventorySlot");
		root.SetActive(false);
		InventoryItem item = root.AddComponent<InventoryItem>();
		item.m_border = Child(root, "Border").AddComponent<Image>();
		item.m_content = Child(root, "Content").AddComponent<Image>();
		EngineHost.RegisterPrefab("Prefabs/InventorySlot", root);
		return root;
	}
	#endregion

	#region Helpers

	/// <summary>
	/// Parented at once, so its components wake with the scene, not when added.
	/// </summary>
	private static GameObject Child (GameObject parent, string name) {
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	private static Text Label (GameObject parent, string name) {
		return Child(parent, name).AddComponent<Text>();
	}

	private static GameObject Button (GameObject parent, string name) {
		GameObject obj = Child(parent, name);
		obj.AddComponent<Image>();
		return obj;
	}

	/// <summary>
	/// A Transitionable on obj fading its CanvasGroup in under inId and out under outId (if any).
	/// </summary>
	public static Transitionable AddFades (GameObject obj, string inId, string outId) {
		Transitionable transitionable = obj.AddComponent<Transitionable>();
		transitionable.m_transitionObjects.Add(Fade(obj, inId, 1f));
		if (outId != null)
			transitionable.m_transitionObjects.Add(Fade(obj, outId, 0f));
		return transitionable;
	}

	public static TransitionCanvasGroup Fade (GameObject obj, string id, float alpha, float duration = 0.3f) {
		TransitionCanvasGroup fade = obj.AddComponent<TransitionCanvasGroup>();
		fade.m_transitionId = id;
		fade.m_canvasGroup = obj.GetComponent<CanvasGroup>();
		fade.m_fadeData = new FadeData(alpha, new TweenData(duration));
		return fade;
	}

	private static TransitionImage Tint (GameObject obj, Image image, string id, Color color) {
		TransitionImage tint = obj.AddComponent<TransitionImage>();
		tint.m_image = image;
		TransitionData data = new TransitionData();
		data.m_transitionId = id;
		data.m_hasColor = true;
		data.m_color = new ColorData(color, new TweenData(0.15f));
		tint.m_transitionData = data;
		return tint;
	}
	#endregion
}
