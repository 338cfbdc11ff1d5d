/*
 * Tests two slide puzzles built on PuzzleHost. Board lays out tile objects and gives each its
 * wanted cell, and the tiles are then handed to a numbers or rubic processor. Play starts the
 * puzzle, Swipe drags a tile to move it, and the tests then check Solved and the tile positions.
 * Tiles sit 100 apart, so a position of (100, -100) is column 1, row 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Norvelix;

public class SlidePuzzleTests : PuzzleHost {
	/// <summary>
	/// A board of tiles 100 apart, filled into objs column by column of rows tiles, as the
	/// processors read them; want[i] is tile i's wanted cell as row * 10 + col, -1 for the empty one.
	/// </summary>
	private T Board<T> (int rows, List<GameObject> objs, params int[] want) where T : Component {
		PuzzleSlideBlocks puzzle = NewPuzzle<PuzzleSlideBlocks>();
		GameObject board = Child(puzzle.gameObject, "Board");
		puzzle.m_processorObjs.Add(board);
		for (int i = 0; i < want.Length; i++) {
			// Tile i goes to column i / rows and row i % rows; with rows 2, i = 3 lands at (100,
			// -100).
			GameObject obj = Img(board, "Tile" + i, 100f * (i / rows), -100f * (i % rows));
			obj.AddComponent<SwipeableObject>();
			SlideBlocksUnit tile = obj.AddComponent<SlideBlocksUnit>();
			tile.m_isEmpty = want[i] < 0;
			// A wanted value of 11 gives the grid {1, 1}. The empty tile's -1 gives {0, -1} under
			// C# integer division and remainder, so only m_isEmpty marks it as empty.
			tile.m_desiredGrid = new List<int> { want[i] / 10, want[i] % 10 };
			tile.m_tweenData = new TweenData(0.1f);
			objs.Add(obj);
		}
		return board.AddComponent<T>();
	}

	private SlideNumbersProcessor Numbers (int rows, int cols, params int[] want) {
		List<GameObject> objs = new List<GameObject>();
		SlideNumbersProcessor processor = Board<SlideNumbersProcessor>(rows, objs, want);
		processor.m_slideObjs = objs;
		processor.m_row = rows;
		processor.m_col = cols;
		return processor;
	}

	private void Rubic () {
		List<GameObject> objs = new List<GameObject>();
		// Two rows and three columns: tile 0 starts at row 0, column 0 but wants column 1. Tile 1
		// starts at row 1, column 0 but wants row 0, column 0.
		SlideRubicProcessor processor = Board<SlideRubicProcessor>(2, objs, 1, 0, 2, 11, 10, 12);
		processor.m_slideObjs = objs;
		processor.m_grid = new List<int> { 2, 3 };
	}

	private SlideBlocksUnit Tile (int index) {
		return Live<SlideBlocksUnit>(index);
	}

	[Fact]
	public void SwipingTilesIntoTheEmptyCellSolvesSlideNumbers () {
		// The empty tile is at row 0, column 0. Swiping tile 2 left fills that cell, and swiping
		// tile 3 up fills the cell tile 2 left. That leaves the empty tile at (100, -100).
		Numbers(2, 2, -1, 10, 0, 1);
		Play();
		Swipe(Tile(2), -40f, 0f);
		Assert.False(Solved);
		Swipe(Tile(3), 0f, 40f);
		Assert.True(Solved);
		Assert.Equal(new Vector2(100f, -100f), Pos(Tile(0)));
	}

	[Fact]
	public void SlideNumbersMovesTilesOnlyTowardTheEmptyCell () {
		Numbers(1, 3, 1, 2, -1);
		Play();
		Swipe(Tile(1), -40f, 0f);
		Swipe(Tile(1), 0f, -40f);
		Swipe(Tile(2), -40f, 0f);
		Assert.Equal(new Vector2(100f, 0f), Pos(Tile(1)));
		Assert.Equal(new Vector2(200f, 0f), Pos(Tile(2)));
		Assert.False(Solved);
		// Swiping tile 0 right shifts the whole run between it and the empty cell, so tiles 0 and
		// 1 both move one column. The empty tile goes to x = 0.
		Swipe(Tile(0), 40f, 0f);
		Assert.Equal(new Vector2(100f, 0f), Pos(Tile(0)));
		Assert.Equal(new Vector2(200f, 0f), Pos(Tile(1)));
		Assert.Equal(Vector2.zero, Pos(Tile(2)));
		Assert.True(Solved);
	}

	[Fact]
	public void SwipingARowAndAColumnSolvesSlideRubic () {
		Rubic();
		Play();
		Swipe(Tile(2), 40f, 0f);
		Assert.False(Solved);
		Swipe(Tile(1), 0f, 40f);
		Assert.True(Solved);
	}

	[Fact]
	public void ADragThatNeverMovesSwipesNoRubicRow () {
		Rubic();
		Play();
		// A drag with zero movement moves nothing, and the tile stays at (100, 0).
		Swipe(Tile(2), 0f, 0f);
		Assert.Equal(new Vector2(100f, 0f), Pos(Tile(2)));
		Assert.False(Solved);
	}

	[Theory]
	[InlineData(0, -40f, 0f, 0, 300f, 0f, 200f, 0f)]
	[InlineData(2, 40f, 0f, 4, -100f, 0f, 0f, 0f)]
	[InlineData(1, 0f, 40f, 0, 0f, -200f, 0f, -100f)]
	public void SlideRubicWrapsTheTilePushedOffTheEndInFromOutside (int swiped, float dx, float dy, int wrapped, float inX, float inY, float endX, float endY) {
		Rubic();
		Play();
		// Row 0 holds tiles 0, 2 and 4 at x = 0, 100 and 200. Pushing tile 0 left wraps it to x =
		// 300 outside the row, and it then tweens in to 200.
		EventSystem.Drag(Tile(swiped).gameObject, Vector2.zero, new Vector2(dx, dy));
		Assert.Equal(new Vector2(inX, inY), Pos(Tile(wrapped)));
		EngineHost.Frames(30);
		Assert.Equal(new Vector2(endX, endY), Pos(Tile(wrapped)));
	}
}
