/*
 * Plays the sequence puzzle: an automator shows each batch of unit presses, then the player
 * repeats it by tapping the units. Watch waits 200 frames for a batch to be shown, and Press
 * clicks units one frame apart. Repeating every batch in order solves the puzzle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Norvelix;

public class PzSequenceTests : PzPuzzleTest {
	/// <summary>
	/// Three units; the automator shows batch 0 2, then batch 1 0 2.
	/// </summary>
	public PzSequenceTests () {
		PuzzleSequential puzzle = NewPuzzle<PuzzleSequential>();
		GameObject procObj = Child(puzzle.gameObject, "Processor");
		SequentialProcessor proc = procObj.AddComponent<SequentialProcessor>();
		proc.m_sequenceAutomator = procObj.AddComponent<SequenceAutomator>();
		// Batch 0 is units 0 then 2; batch 1 is units 1, 0 and 2.
		proc.m_batchSequences.Add(Batch(0, 2));
		proc.m_batchSequences.Add(Batch(1, 0, 2));
		for (int i = 0; i < 3; i++)
			proc.m_sequenceUnits.Add(Child(procObj, "Unit" + i).AddComponent<SequenceUnit>());
		Play();
	}

	private static BatchSequenceData Batch (params int[] presses) {
		BatchSequenceData data = new BatchSequenceData();
		data.m_sequences = new List<int>(presses);
		return data;
	}

	private void Watch () {
		EngineHost.Frames(200);
	}

	private void Press (params int[] units) {
		foreach (int unit in units) {
			EventSystem.Click(PzFind("Unit" + unit));
			EngineHost.Frame();
		}
	}

	[Fact]
	public void RepeatingEachShownBatchSolvesIt () {
		Watch();
		Press(0, 2);
		Watch();
		Press(1, 0, 2);
		EngineHost.Frames(3);

		Assert.True(Solved);
	}

	[Fact]
	public void AWrongPressStartsTheBatchOver () {
		Watch();
		Press(0, 2);
		Watch();
		// Pressing 2 after 1 is wrong, so the puzzle stays unsolved even after more presses, until
		// 1, 0, 2 is pressed after a later showing.
		Press(1, 2);
		Watch();
		Press(0, 2);
		Assert.False(Solved);

		Watch();
		Press(1, 0, 2);
		EngineHost.Frames(3);
		Assert.True(Solved);
	}

	[Fact]
	public void PressesWhileTheBatchIsShownAreRefused () {
		// A press 10 frames in, while batch 0 is still being shown, is dropped. The later 2 alone
		// then does not finish batch 0, and the 1, 0, 2 that follows leaves the puzzle unsolved.
		EngineHost.Frames(10);
		Press(0);
		Watch();
		Press(2);
		Watch();
		Press(1, 0, 2);
		EngineHost.Frames(3);

		Assert.False(Solved);
	}
}
