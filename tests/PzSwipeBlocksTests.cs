/*
 * Plays the swipe block puzzle: a target that slides down once nothing blocks it, and blocks
 * dragged along their swipe axis. StartBlocks builds the target at the origin and blocks of 100 by
 * 100 at the given positions, then starts the game. Tests drag a block with PzHeldDrag and read
 * positions back from the spawned copy.
 */
using UnityEngine;
using Xunit;
using Norvelix;

public class PzSwipeBlocksTests : PzPuzzleTest {
	private static readonly Vector2 m_size = new Vector2(100f, 100f);

	/// <summary>
	/// The target above, sliding down once its way is clear; a block under it in the way.
	/// </summary>
	private void StartBlocks (SwipeAxis axis, Vector2 blockPos, params Vector2[] others) {
		PuzzleSwipeBlocks puzzle = NewPuzzle<PuzzleSwipeBlocks>();
		GameObject gen = puzzle.gameObject;
		GameObject target = PzRect(gen, "Target", Vector2.zero, m_size);
		target.AddComponent<SwipeTargetUnit>().m_axis = 1;
		puzzle.m_swipeObjects.Add(target);
		Vector2[] blocks = new Vector2[others.Length + 1];
		blocks[0] = blockPos;
		others.CopyTo(blocks, 1);
		for (int i = 0; i < blocks.Length; i++) {
			GameObject obj = PzRect(gen, "Block" + i, blocks[i], m_size);
			obj.AddComponent<SwipeableObject>();
			SwipeBlockUnit block = obj.AddComponent<SwipeBlockUnit>();
			block.m_swipeAxis = axis;
			block.m_rectTransform = (RectTransform)obj.transform;
			puzzle.m_swipeObjects.Add(obj);
		}
		Play();
	}

	private Vector2 Pos (string name) {
		return ((RectTransform)PzFind(name).transform).anchoredPosition;
	}

	[Fact]
	public void DraggingTheBlockAsideLetsTheTargetSlideOut () {
		// The block at (0, -200) sits in the target's way, so after 150 frames the target is still
		// above -100. Once the block is dragged 200 aside, the target slides below -470 and the
		// puzzle is solved.
		StartBlocks(SwipeAxis.Horizontal, new Vector2(0f, -200f));
		EngineHost.Frames(150);
		Assert.False(Solved);
		Assert.True(Pos("Target").y > -100f);

		PzHeldDrag(PzFind("Block0"), Vector2.zero, new Vector2(200f, 0f), 4);
		EngineHost.Frames(300);

		Assert.True(Pos("Target").y < -470f);
		Assert.True(Solved);
	}

	[Fact]
	public void ABlockStopsAtAnotherBlock () {
		// A second block at x 150 stops the first at x 50, where their 100 wide rects touch, short
		// of the full 200 drag.
		StartBlocks(SwipeAxis.Horizontal, new Vector2(0f, -200f), new Vector2(150f, -200f));

		PzHeldDrag(PzFind("Block0"), Vector2.zero, new Vector2(200f, 0f), 4);
		EngineHost.Frames(300);

		Assert.Equal(new Vector2(50f, -200f), Pos("Block0"));
		Assert.False(Solved);
	}

	[Fact]
	public void ABlockFollowsThePointerOverManyMoves () {
		// The block is placed far off at x 1000 so nothing is in its way; five moves of 20 add up
		// to the full 100.
		Vector2 start = new Vector2(1000f, 0f);
		StartBlocks(SwipeAxis.Horizontal, start);
		PzHeldDrag(PzFind("Block0"), Vector2.zero, new Vector2(100f, 0f), 5);
		Assert.Equal(start + new Vector2(100f, 0f), Pos("Block0"));
	}

	[Theory]
	[InlineData(SwipeAxis.Horizontal, 40f, 30f, 40f, 0f)]
	[InlineData(SwipeAxis.Vertical, 40f, 30f, 0f, 30f)]
	[InlineData(SwipeAxis.Both, 40f, 30f, 40f, 0f)]
	[InlineData(SwipeAxis.Both, 30f, -40f, 0f, -40f)]
	[InlineData(SwipeAxis.None, 40f, 30f, 0f, 0f)]
	[InlineData(SwipeAxis.Horizontal, 300f, 0f, 200f, 0f)]
	public void ABlockMovesAlongItsAxisAtMost200 (SwipeAxis axis, float dx, float dy, float x, float y) {
		Vector2 start = new Vector2(1000f, 0f);
		StartBlocks(axis, start);

		PzHeldDrag(PzFind("Block0"), Vector2.zero, new Vector2(dx, dy), 1);

		Assert.Equal(start + new Vector2(x, y), Pos("Block0"));
	}
}
