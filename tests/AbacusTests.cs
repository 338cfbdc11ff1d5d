using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Norvelix;

public class AbacusTests : PuzzleHost {
	private static void Bar (PuzzleAbacus puzzle, int beads, int left) {
		GameObject obj = Img(puzzle.gameObject, "Bar");
		obj.AddComponent<SwipeableObject>();
		AbacusBar bar = obj.AddComponent<AbacusBar>();
		bar.m_barImg = obj.GetComponent<Image>();
		bar.m_numMustSolveOnLeft = left;
		for (int i = 0; i < beads; i++) {
			AbacusUnit bead = Img(obj, "Bead" + i).AddComponent<AbacusUnit>();
			bead.m_tweenData = new TweenData(0.2f);
			bar.m_abacusUnits.Add(bead);
		}
		puzzle.m_abacusBars.Add(bar);
	}

	[Fact]
	public void SwipesOnEveryBarSolveTheAbacus () {
		PuzzleAbacus puzzle = NewPuzzle<PuzzleAbacus>();
		Bar(puzzle, 3, 1);
		Bar(puzzle, 2, 1);
		Play();
		Swipe(Live<AbacusBar>(0), 40f, 0f);
		Swipe(Live<AbacusBar>(0), 40f, 0f);
		Assert.False(Solved);
		Swipe(Live<AbacusBar>(1), 40f, 5f);
		Assert.True(Solved);
	}

	[Fact]
	public void ASwipeMovesTheTopBeadOfTheOtherSideAndRechecksTheCount () {
		Bar(NewPuzzle<PuzzleAbacus>(), 2, 1);
		Play();
		AbacusBar bar = Live<AbacusBar>();
		AbacusUnit first = Live<AbacusUnit>(0), last = Live<AbacusUnit>(1);
		Swipe(bar, -40f, 0f);
		Assert.False(bar.HasSolved());
		Assert.Equal(new Vector2(27f, 0f), Pos(last));
		Swipe(bar, 40f, 0f);
		Assert.True(bar.HasSolved());
		Assert.Equal(new Vector2(100f, 0f), Pos(last));
		Swipe(bar, 40f, 0f);
		Assert.False(bar.HasSolved());
		Assert.Equal(new Vector2(73f, 0f), Pos(first));
		Swipe(bar, -40f, 0f);
		Assert.True(bar.HasSolved());
		Assert.Equal(Vector2.zero, Pos(first));

		EventSystem.Drag(bar.gameObject, Vector2.zero, new Vector2(40f, 0f));
		EventSystem.Drag(bar.gameObject, Vector2.zero, new Vector2(-40f, 0f));
		EngineHost.Frames(60);
		Assert.True(bar.HasSolved());
		Assert.Equal(Vector2.zero, Pos(first));
	}
}
