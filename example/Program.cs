using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Norvelix;

/// <summary>
/// Starts the game scene as the engine would: builds it, wakes it, runs frames, and prints where
/// the game stands. Then plays a little: the scene's dialogue and a tap on the shown puzzle.
/// Usage: Example [save folder] (default ./saves).
/// </summary>
public static class Program {
	public static int Main (string[] args) {
		string saveFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "saves");
		GameScene scene = GameScene.Build(saveFolder);
		scene.Activate();
		scene.Settle();
		Console.WriteLine("saves: " + saveFolder);
		PrintState(scene);

		// No step of the game plays the scene's dialogue yet; play it through its manager.
		DialogManager dialog = scene.m_dialogManager;
		dialog.Init(scene.m_starter);
		dialog.SetDialogData(scene.m_persisters.CurrentScene.m_dialogues[0]);
		while (dialog.NextDialog()) {
			EngineHost.Frames(90);
			foreach (DialogEntity speaker in dialog.m_dialogEntities) {
				if (speaker.m_text.text.Length > 0)
					Console.WriteLine("  " + speaker.m_actorName.text + ": " + speaker.m_text.text);
				speaker.m_text.text = string.Empty;
			}
		}

		// Tap the units the puzzle wants selected.
		PuzzleEntity puzzle = scene.GetShownPuzzle();
		foreach (ToggleUnit unit in puzzle.GetComponentsInChildren<ToggleUnit>()) {
			if (unit.m_shouldSelected)
				EventSystem.Click(unit.gameObject);
		}
		EngineHost.Frames(30);
		Console.WriteLine("solved " + puzzle.m_puzzleEntityData.m_id + ": " + puzzle.m_puzzleEntityData.m_hasSolved);
		PrintState(scene);
		return puzzle.m_puzzleEntityData.m_hasSolved ? 0 : 1;
	}

	private static void PrintState (GameScene scene) {
		BlytheSceneData current = scene.m_persisters.CurrentScene;
		PuzzleEntity shown = scene.GetShownPuzzle();
		Console.WriteLine("scene: " + current.m_sceneId + " (index " + current.m_sceneIndex + ")");
		Console.WriteLine("step: " + scene.GetCurrentStep());
		Console.WriteLine("puzzle: " + (shown ? shown.m_puzzleEntityData.m_id : "none"));
		Console.WriteLine("inventory: " + string.Join(", ", scene.m_inventoryController.GetInventories().Select(x => x.m_inventoryId)));
	}
}
