/*
 * Tests two swap puzzles. In PuzzleSwap each unit in a row carries its correct order, and tapping
 * two units swaps their places. In PuzzleUnorderedSwap a SwapProcessor's units sit on the two pans
 * of a weight scale and are judged by each group's contents. Swaps and Scale build the units and
 * call Play; the tests then tap units and check Solved and positions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Norvelix;

public class SwapPuzzleTests : PuzzleHost {
	private void Swaps (params int[] correct) {
		PuzzleSwap puzzle = NewPuzzle<PuzzleSwap>();
		for (int i = 0; i < correct.Length; i++) {
			// Unit i sits at x = 100 * i, so a correct order of 1 means it belongs at x = 100.
			GameObject obj = Img(puzzle.gameObject, "Unit" + i, 100f * i);
			obj.AddComponent<Transitionable>();
			SwapUnit unit = obj.AddComponent<SwapUnit>();
			unit.m_correctOrder = correct[i];
			puzzle.m_swapUnits.Add(unit);
		}
		Play();
	}

	/// <summary>
	/// Two pans of a weight scale, groups 0 and 1; units[i] = (id, group, index in group) of the
	/// unit set on its pan at x = 100 * index; weights by id.
	/// </summary>
	private void Scale (bool ordered, List<int>[] win, params int[] units) {
		PuzzleUnorderedSwap puzzle = NewPuzzle<PuzzleUnorderedSwap>();
		SwapProcessor processor = Child(puzzle.gameObject, "Swaps").AddComponent<SwapProcessor>();
		processor.m_orderByIdx = ordered;
		foreach (List<int> contents in win)
			processor.m_winCondition.Add(new SwapWinCondition { Contents = contents });
		WeightScaleController scale = processor.gameObject.AddComponent<WeightScaleController>();
		// Weights are looked up by id: id 0 weighs 3, while ids 1 and 2 weigh 1 each.
		scale.m_weights = new List<float> { 3f, 1f, 1f };
		// The processor's own object, which carries the scale controller, is registered as a swap
		// listener.
		processor.m_swapProcessorListeners.Add(processor.gameObject);
		for (int i = 0; i < 2; i++)
			scale.m_scales.Add(new WeightScaleData { m_rectTransform = (RectTransform)Child(processor.gameObject, "Pan" + i).transform });
		for (int i = 0; i < units.Length; i += 3) {
			// Each unit is parented to its pan, so moving across pans changes its parent, as the
			// later Pan1 check shows.
			GameObject obj = Img(scale.m_scales[units[i + 1]].m_rectTransform.gameObject, "Unit" + units[i], 100f * units[i + 2]);
			obj.AddComponent<Transitionable>();
			obj.AddComponent<UnorderedSwapUnit>().m_checkerData = new SwapCheckerData(units[i], units[i + 1], units[i + 2]);
			processor.m_swapObjects.Add(obj);
		}
		puzzle.m_processors.Add(processor);
		Play();
	}

	[Fact]
	public void TappingTwoUnitsSwapsThemIntoPlace () {
		Swaps(1, 0, 2);
		Tap(Live<SwapUnit>(0));
		Assert.False(Solved);
		Tap(Live<SwapUnit>(1));
		Assert.True(Solved);
		Assert.Equal(new Vector2(100f, 0f), Pos(Live<SwapUnit>(0)));
	}

	[Fact]
	public void AFirstTapOnlySelectsAndASecondOnAnotherUnitSwaps () {
		// Unit 1 wants order 5 but also accepts 0 through m_additionalOrder, so once swapped to
		// index 0 it counts as solved. A second tap on the same unit clears its selection.
		Swaps(1, 5, 2);
		SwapUnit first = Live<SwapUnit>(0), second = Live<SwapUnit>(1);
		second.m_additionalOrder.Add(0);
		Tap(first);
		Assert.True(first.ToggleFlag());
		Tap(first);
		Assert.False(first.ToggleFlag());
		Tap(first);
		Tap(second);
		Assert.Equal(new Vector2(100f, 0f), Pos(first));
		Assert.Equal(Vector2.zero, Pos(second));
		Assert.False(first.ToggleFlag() || second.ToggleFlag());
		Assert.True(second.HasSolved());
		Assert.True(Solved);
	}

	[Fact]
	public void SwappingUnitsAcrossPansSolvesItAndTipsTheScale () {
		// Id 0 on pan 0 and id 1 on pan 1 must trade places. Afterwards pan 0 holds weight 1 and
		// pan 1 holds weight 3, so pan 0 rises by 1.6 and pan 1 sinks by 1.6.
		Scale(false, new[] { new List<int> { 1 }, new List<int> { 0 } }, 0, 0, 0, 1, 1, 0);
		UnorderedSwapUnit heavy = Live<UnorderedSwapUnit>(0);
		Tap(heavy);
		Tap(Live<UnorderedSwapUnit>(1));
		EngineHost.Frames(30);
		Assert.True(Solved);
		Assert.Equal("Pan1", heavy.transform.parent.name);
		WeightScaleController scale = Live<WeightScaleController>();
		Assert.Equal(1.6f, Pos(scale.m_scales[0].m_rectTransform).y, 3);
		Assert.Equal(-1.6f, Pos(scale.m_scales[1].m_rectTransform).y, 3);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void AGroupMustHoldItsIdsInOrderOnlyWhenOrderedByIndex (bool ordered, bool solved) {
		// Ids 2 and 0 start on pan 0 at indexes 0 and 1, and id 1 is on pan 1. Swapping ids 2 and
		// 1 leaves pan 0 as {1, 0} against the win list {0, 1}, which passes only when order is
		// ignored.
		Scale(ordered, new[] { new List<int> { 0, 1 }, new List<int> { 2 } }, 2, 0, 0, 0, 0, 1, 1, 1, 0);
		Tap(Live<UnorderedSwapUnit>(0));
		Tap(Live<UnorderedSwapUnit>(2));
		Assert.Equal(solved, Solved);
	}
}
