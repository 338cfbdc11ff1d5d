using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Norvelix;

/// <summary>
/// Starts the game scene as the engine would: builds it, wakes it, runs frames and prints where
/// the game stands; then plays it through, tapping each puzzle solved and each dialogue on, until
/// the ending loads. Usage: Example [save folder] (default ./saves).
/// </summary>
public static class Program {
	public static int Main (string[] args) {
		string saveFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "saves");
		GameScene scene = GameScene.Build(saveFolder);
		scene.Activate();
		scene.Settle();
		Console.WriteLine("saves: " + saveFolder);
		PrintState(scene);

		for (int moves = 0; moves < 50 && SceneManager.GetActiveScene().name == GameScene.SCENE_NAME; moves++) {
			if (scene.GetCurrentStep() == "PuzzleScreen")
				SolveShownPuzzle(scene);
			else
				EventSystem.Click(scene.m_dialogScreen.transform.GetChild(0).gameObject);
			scene.Settle();
			PrintState(scene);
		}
		Console.WriteLine("loaded: " + SceneManager.GetActiveScene().name);
		return SceneManager.GetActiveScene().name == "Ending" ? 0 : 1;
	}

	/// <summary>
	/// Solves the shown puzzle, then opens the next unsolved puzzle as the player would.
	/// </summary>
	private static void SolveShownPuzzle (GameScene scene) {
		PuzzleEntity puzzle = scene.SolveShownPuzzle();
		Console.WriteLine("solved " + puzzle.m_puzzleEntityData.m_id + ": " + puzzle.m_puzzleEntityData.m_hasSolved);
		PuzzleEntityData next = scene.m_persisters.CurrentScene.m_puzzleEntitiesData.Find(x => !x.m_hasSolved);
		if (null != next)
			scene.m_puzzleController.SwitchPuzzleEntity(next.m_id);
	}

	private static void PrintState (GameScene scene) {
		BlytheSceneData current = scene.m_persisters.CurrentScene;
		PuzzleEntity shown = scene.GetShownPuzzle();
		Console.WriteLine("scene: " + current.m_sceneId + " (index " + current.m_sceneIndex + "), step: " + scene.GetCurrentStep()
			+ ", puzzle: " + (shown ? shown.m_puzzleEntityData.m_id : "none")
			+ ", inventory: " + string.Join(" ", scene.m_inventoryController.GetInventories().Select(x => x.m_inventoryId)));
		foreach (DialogEntity speaker in scene.m_dialogManager.m_dialogEntities) {
			if (speaker.m_text.text.Length > 0)
				Console.WriteLine("  " + speaker.m_actorName.text + ": " + speaker.m_text.text);
			speaker.m_text.text = string.Empty;
		}
	}
}
