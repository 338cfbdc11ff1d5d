/*
 * Checks how a puzzle entity solves, saves its data and hands over to the next puzzle, using the
 * game scene's toggle puzzle prefab. The constructor builds the scene with in-app purchases off
 * and loads the prefab. Tests either edit that prefab before Play, so the spawned copy carries the
 * change, or edit the live copy afterwards. Solve taps every unit marked as wanted on a checker's
 * toggle puzzle, then lets frames pass for the checker to react.
 */
using System.Collections.Generic;
using Norvelix;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PuzzleEntityTests : EngineTest {
	GameScene m_game;
	GameObject m_prefab;

	/// <summary>
	/// A playability condition that always refuses; adding it to a live checker blocks play.
	/// </summary>
	class Refuse : IPuzzlePlayabilityCondition {
		public bool CanPlayPuzzle () { return false; }
	}

	public PuzzleEntityTests () {
		m_game = GameScene.Build(m_saveFolder);
		m_game.m_settings.IS_IAP_ON = false;
		m_prefab = (GameObject)Resources.Load("PuzzlePrefabs/" + GameScene.TOGGLE_PUZZLE);
	}

	static PuzzleChecker Checker (GameObject root, int index = 0) {
		// Inactive children are included, and index picks among several checkers in one entity.
		return root.GetComponentsInChildren<PuzzleChecker>(true)[index];
	}

	PuzzleEntity Play () {
		m_game.Activate();
		m_game.Settle();
		return m_game.GetShownPuzzle();
	}

	static void Solve (PuzzleChecker checker) {
		foreach (ToggleUnit unit in checker.GetComponent<PuzzleToggleable>().m_toggleUnits) {
			if (unit.m_shouldSelected)
				EventSystem.Click(unit.gameObject);
		}
		EngineHost.Frames(5);
	}

	[Fact]
	public void SolvedPuzzlePlaysItsPostTransitionThenSwitches () {
		GameObject glow = Child(m_prefab, "Glow");
		TransitionCanvasGroup fade = GameScene.Fade(glow, "OnSolved", 1f, 0.5f);
		// Starting the glow at alpha 0 makes its fade visible: it is part way after 10 frames and
		// at 1 once the transition has ended.
		fade.m_canvasGroup.alpha = 0f;
		glow.AddComponent<Transitionable>().m_transitionObjects.Add(fade);
		Checker(m_prefab).m_postTransitionableObjects.Add(glow);
		Checker(m_prefab).m_switchToPuzzleEntityId = "attic_shutters";
		PuzzleEntity lamps = Play();

		Solve(Checker(lamps.gameObject));
		EngineHost.Frames(10);
		CanvasGroup shownGlow = System.Array.Find(lamps.GetComponentsInChildren<TransitionCanvasGroup>(true), x => x.m_transitionId == "OnSolved").m_canvasGroup;
		Assert.InRange(shownGlow.alpha, 0.1f, 0.9f);
		// The entity is not yet marked solved while its post transition runs. Only afterwards is
		// it solved and the shown puzzle switched to the id set on the checker.
		Assert.False(lamps.m_puzzleEntityData.m_hasSolved);
		EngineHost.Frames(30);
		m_game.Settle();
		Assert.True(lamps.m_puzzleEntityData.m_hasSolved);
		Assert.Equal(1f, shownGlow.alpha);
		Assert.Equal("attic_shutters", m_game.GetShownPuzzle().m_puzzleEntityData.m_id);
	}

	[Fact]
	public void GeneratorsGetTheirSavedDataById () {
		m_game.Activate();
		m_game.m_gameEngine.InitEngine();
		PuzzleGeneratorData saved = new PuzzleGeneratorData("toggles", true);
		// Saved generator data is matched by id. The toggles entry is given to the generator,
		// while the ghost entry, with no generator of that id, is gone from the entity's list
		// after the solve.
		m_game.m_persisters.CurrentScene.m_puzzleEntitiesData[0].m_puzzleDatas = new List<PuzzleGeneratorData> { saved, new PuzzleGeneratorData("ghost", false) };
		m_game.Settle();
		PuzzleEntity lamps = m_game.GetShownPuzzle();
		Solve(Checker(lamps.gameObject));
		Assert.Same(saved, lamps.GetComponentInChildren<PuzzleToggleable>().GetPuzzleGeneratorData());
		Assert.False(lamps.GetComponentInChildren<ToggleUnit>().ToggleFlag());
		Assert.Equal(new[] { saved }, lamps.GetPuzzleEntityData().m_puzzleDatas);
	}

	[Theory]
	[InlineData("ghost", null, false, false)]
	[InlineData(null, "attic_shutters", false, false)]
	[InlineData(null, "gone", false, true)]
	[InlineData(null, null, true, false)]
	public void DependenciesAndConditionsDecideWhetherItPlays (string generator, string entity, bool refuse, bool plays) {
		PuzzleChecker checker = Checker(m_prefab);
		if (generator != null)
			checker.m_puzzleGeneratorDependencyIds.Add(generator);
		if (entity != null)
			checker.m_puzzleEntityDependencyIds.Add(entity);
		// A skip button child is added to the prefab so its shown state can be checked alongside
		// the toggle.
		checker.m_skipButton = Child(m_prefab, "Skip");
		PuzzleEntity lamps = Play();
		if (refuse)
			Checker(lamps.gameObject).AddPlayabilityCondition(new Refuse());

		EventSystem.Click(lamps.GetComponentInChildren<ToggleUnit>().gameObject);
		EngineHost.Frame();
		Assert.Equal(plays, lamps.GetComponentInChildren<ToggleUnit>().ToggleFlag());
		Assert.Equal(plays, Checker(lamps.gameObject).m_skipButton.activeSelf);
	}

	[Fact]
	public void EntityIsSolvedOnlyWithAllItsGeneratorsAndTheSecondWaitsForTheFirst () {
		GameObject second = Child(m_prefab, "Second");
		PuzzleToggleable puzzle = second.AddComponent<PuzzleToggleable>();
		puzzle.m_puzzleGeneratorData = new PuzzleGeneratorData("second", false);
		GameObject unit = Child(second, "Unit");
		unit.AddComponent<Transitionable>();
		puzzle.m_toggleUnits.Add(unit.AddComponent<ToggleUnit>());
		puzzle.m_toggleUnits[0].m_shouldSelected = true;
		Checker(second).m_puzzleGeneratorDependencyIds.Add("toggles");
		m_prefab.GetComponent<PuzzleEntity>().m_puzzleGeneratorObjects.Add(second);
		PuzzleEntity lamps = Play();

		Solve(Checker(lamps.gameObject, 1));
		Assert.False(Checker(lamps.gameObject, 1).HasSolved());
		Solve(Checker(lamps.gameObject));
		Assert.True(lamps.CheckPuzzleGeneratorHasSolved("toggles"));
		Assert.False(lamps.m_puzzleEntityData.m_hasSolved);
		Solve(Checker(lamps.gameObject, 1));
		Assert.True(lamps.m_puzzleEntityData.m_hasSolved);
	}

	[Fact]
	public void SkipConfirmedOnceThePuzzleCannotBePlayedDoesNothing () {
		PuzzleEntity lamps = Play();
		PuzzleChecker checker = Checker(lamps.gameObject);
		checker.SkipPuzzle();
		checker.AddPlayabilityCondition(new Refuse());
		EventSystem.Click(m_game.m_alertWindow.m_yesButton);
		EngineHost.Frames(30);
		Assert.False(checker.HasSolved());
		Assert.False(lamps.GetComponentInChildren<ToggleUnit>().ToggleFlag());
	}
}
