using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Norvelix;

/// <summary>
/// Plays a puzzle as the game does: the prefab takes the place of the shipped scene's
/// "TogglePuzzle", the example game scene starts, and its puzzle controller spawns, inits and
/// shows the copy.
/// </summary>
public abstract class PuzzleHost : EngineTest {
	protected GameObject m_prefab;
	protected GameScene m_scene;
	protected PuzzleEntity m_entity;

	/// <summary>
	/// An inactive prefab root with the PuzzleEntity; its "Generator" child has a PuzzleChecker and T.
	/// </summary>
	protected T NewPuzzle<T> () where T : Component, IPuzzleGenerator {
		m_prefab = new GameObject(GameScene.TOGGLE_PUZZLE);
		m_prefab.SetActive(false);
		PuzzleEntity entity = m_prefab.AddComponent<PuzzleEntity>();
		entity.m_transitionableComponent = m_prefab.AddComponent<Transitionable>();
		GameObject gen = Child(m_prefab, "Generator");
		entity.m_puzzleGeneratorObjects.Add(gen);
		gen.AddComponent<PuzzleChecker>();
		T puzzle = gen.AddComponent<T>();
		puzzle.SetPuzzleGeneratorData(new PuzzleGeneratorData("gen", false));
		return puzzle;
	}

	/// <summary>
	/// A child with an Image, its rect at (x, y).
	/// </summary>
	protected static GameObject Img (GameObject parent, string name, float x = 0f, float y = 0f) {
		GameObject obj = Child(parent, name);
		obj.AddComponent<Image>().rectTransform.anchoredPosition = new Vector2(x, y);
		return obj;
	}

	/// <summary>
	/// Starts the game with the prefab as the first puzzle (none built: the scene's own toggle puzzle).
	/// </summary>
	protected void Play () {
		m_scene = GameScene.Build(m_saveFolder);
		if (null != m_prefab)
			EngineHost.RegisterPrefab("PuzzlePrefabs/" + GameScene.TOGGLE_PUZZLE, m_prefab);
		m_scene.Activate();
		m_scene.Settle();
		m_entity = m_scene.GetShownPuzzle();
	}

	/// <summary>
	/// The spawned copy of the prefab's index-th T.
	/// </summary>
	protected T Live<T> (int index = 0) {
		return m_entity.GetComponentsInChildren<T>(true)[index];
	}

	protected static Vector2 Pos (Component c) {
		return ((RectTransform)c.transform).anchoredPosition;
	}

	protected bool Solved {
		get { return m_entity.m_puzzleEntityData.m_hasSolved; }
	}

	/// <summary>
	/// A swipe by (dx, dy) on the object, then a second of frames for its tweens and the checker.
	/// </summary>
	protected static void Swipe (Component c, float dx, float dy) {
		EventSystem.Drag(c.gameObject, Vector2.zero, new Vector2(dx, dy));
		EngineHost.Frames(60);
	}

	protected static void Tap (Component c) {
		EventSystem.Click(c.gameObject);
		EngineHost.Frames(60);
	}
}
