using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Norvelix;

/// <summary>
/// Plays one puzzle prefab in the example game scene: the prefab takes the place of the shipped
/// scene data's "TogglePuzzle", so the puzzle controller spawns and inits it as the first puzzle.
/// </summary>
public abstract class PzPuzzleTest : EngineTest {
	protected GameScene m_scene;
	protected PuzzleEntity m_entity;

	/// <summary>
	/// An inactive prefab root holding the PuzzleEntity, and its generator object of type T.
	/// </summary>
	protected static T PzPrefab<T> (out GameObject root) where T : Component {
		root = new GameObject(GameScene.TOGGLE_PUZZLE);
		root.SetActive(false);
		PuzzleEntity entity = root.AddComponent<PuzzleEntity>();
		entity.m_transitionableComponent = root.AddComponent<Transitionable>();
		GameObject gen = Child(root, "Generator");
		entity.m_puzzleGeneratorObjects.Add(gen);
		T puzzle = gen.AddComponent<T>();
		typeof(T).GetField("m_puzzleGeneratorData").SetValue(puzzle, new PuzzleGeneratorData("gen", false));
		return puzzle;
	}

	/// <summary>
	/// A child unit with a rect of the given size at pos.
	/// </summary>
	protected static GameObject PzRect (GameObject parent, string name, Vector2 pos, Vector2 size) {
		GameObject obj = Child(parent, name);
		RectTransform rt = (RectTransform)obj.transform;
		rt.anchoredPosition = pos;
		rt.sizeDelta = size;
		return obj;
	}

	/// <summary>
	/// Starts the game with prefab as the first puzzle (null: the scene's own toggle puzzle).
	/// </summary>
	protected void PzStart (GameObject prefab) {
		m_scene = GameScene.Build(m_saveFolder);
		if (null != prefab)
			EngineHost.RegisterPrefab("PuzzlePrefabs/" + GameScene.TOGGLE_PUZZLE, prefab);
		m_scene.Activate();
		m_scene.Settle();
		m_entity = m_scene.GetShownPuzzle();
	}

	protected bool Solved {
		get { return m_entity.m_puzzleEntityData.m_hasSolved; }
	}

	/// <summary>
	/// The copy of a prefab object in the spawned puzzle.
	/// </summary>
	protected GameObject PzFind (string name) {
		foreach (Transform t in m_entity.GetComponentsInChildren<Transform>(true)) {
			if (t.name == name)
				return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// A drag held over frames, as the pointer moves: the engine's drag events on target, one
	/// frame after each move.
	/// </summary>
	protected static void PzHeldDrag (GameObject target, Vector2 from, Vector2 to, int steps) {
		PointerEventData data = new PointerEventData(null);
		data.pressPosition = from;
		data.position = from;
		foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>())
			h.OnBeginDrag(data);
		for (int i = 1; i <= steps; i++) {
			data.position = Vector2.Lerp(from, to, (float)i / steps);
			foreach (IDragHandler h in target.GetComponents<IDragHandler>())
				h.OnDrag(data);
			EngineHost.Frame();
		}
		foreach (IEndDragHandler h in target.GetComponents<IEndDragHandler>())
			h.OnEndDrag(data);
	}
}
