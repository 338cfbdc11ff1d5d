using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Norvelix;

/// <summary>
/// The puzzle host's finds and held drags for the puzzles played by rect and by name.
/// </summary>
public abstract class PzPuzzleTest : PuzzleHost {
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
