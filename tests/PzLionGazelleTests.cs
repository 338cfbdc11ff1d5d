/*
 * Plays the lion and gazelle river crossing through drags and taps on the spawned copy. The
 * constructor lays out the raft at the origin and four units on the start bank, each with a
 * destination on the far bank. Cross drags the named units onto the raft's position, taps the raft
 * and waits for it to sail. Bank reads a unit's side from its common data, which the tests below
 * show as 1 on the start side and -1 on the far side.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Norvelix;

public class PzLionGazelleTests : PzPuzzleTest {
	/// <summary>
	/// Two lions L0 L1 and two gazelles G0 G1 on the start bank, a two-seat raft sailing 300 to
	/// the right.
	/// </summary>
	public PzLionGazelleTests () {
		PuzzleLionGazelle puzzle = NewPuzzle<PuzzleLionGazelle>();
		GameObject gen = puzzle.gameObject;
		LionGazelleRaft raft = PzRect(gen, "Raft", Vector2.zero, new Vector2(100f, 100f)).AddComponent<LionGazelleRaft>();
		raft.m_destinationPos = 300f;
		raft.m_tweenData = new TweenData(TweenType.By, DG.Tweening.Ease.Linear, 0.5f, 0f, new LoopData(0));
		raft.m_deployPosOffsets.Add(new Vector2(-25f, 0f));
		raft.m_deployPosOffsets.Add(new Vector2(25f, 0f));
		string[] names = { "L0", "L1", "G0", "G1" };
		for (int i = 0; i < names.Length; i++) {
			// Units sit at x -300 with y 0, 100, 200 and 300 in the order L0 L1 G0 G1; the first
			// two are lions.
			LionGazelleUnit unit = PzRect(gen, names[i], new Vector2(-300f, 100f * i), new Vector2(40f, 40f)).AddComponent<LionGazelleUnit>();
			unit.m_destPos = new Vector2(600f, 100f * i);
			unit.m_unitType = i < 2 ? PuzzleLionGazelle.UNIT_TYPE_LION : PuzzleLionGazelle.UNIT_TYPE_GAZELLE;
		}
		Play();
	}

	private Vector2 Pos (string name) {
		return ((RectTransform)PzFind(name).transform).anchoredPosition;
	}

	private void DragOnto (string name, Vector2 to) {
		// The drag is by the gap between the unit's current position and the target, so the unit
		// is dropped right at to.
		EventSystem.Drag(PzFind(name), Vector2.zero, to - Pos(name));
	}

	private void Cross (params string[] names) {
		foreach (string name in names)
			DragOnto(name, Pos("Raft"));
		EventSystem.Click(PzFind("Raft"));
		EngineHost.Frames(60);
	}

	private int Bank (string name) {
		return PzFind(name).GetComponent<LionGazelleUnit>().CommonData.OffsetPos;
	}

	[Fact]
	public void FiveCrossingsTakeEveryoneOver () {
		// Lion and gazelle cross, the gazelle returns, both gazelles cross, the lion returns, and
		// both lions cross. Only after the fifth crossing is the puzzle solved, with L1 on its
		// destination (600, 100).
		Cross("L0", "G0");
		Cross("G0");
		Cross("G0", "G1");
		Cross("L0");
		Assert.False(Solved);
		Cross("L0", "L1");
		EngineHost.Frames(5);

		Assert.True(Solved);
		Assert.Equal(new Vector2(600f, 100f), Pos("L1"));
	}

	[Fact]
	public void LionsOutnumberingGazellesResetTheCrossing () {
		// Taking G0 alone leaves two lions with one gazelle on the start bank, so the raft and G0
		// are put back where they began.
		Cross("G0");

		Assert.Equal(Vector2.zero, Pos("Raft"));
		Assert.Equal(new Vector2(-300f, 200f), Pos("G0"));
		Assert.Equal(1, Bank("G0"));
		Assert.Equal(1, PzFind("Raft").GetComponent<LionGazelleRaft>().CommonData.OffsetPos);

		Cross("L0", "G0");
		Assert.Equal(-1, Bank("G0"));
	}

	[Fact]
	public void BoardingNeedsADropOnTheRaftAndAFreeSeat () {
		// A drop away from the raft sends L0 home. A third boarder finds both seats, at offsets
		// -25 and 25, taken and is sent back, and L0 leaving frees the -25 seat for G0.
		DragOnto("L0", new Vector2(0f, 300f));
		Assert.Equal(new Vector2(-300f, 0f), Pos("L0"));

		DragOnto("L0", Vector2.zero);
		DragOnto("L1", Vector2.zero);
		DragOnto("G0", Vector2.zero);
		Assert.Equal(new Vector2(-25f, 0f), Pos("L0"));
		Assert.Equal(new Vector2(25f, 0f), Pos("L1"));
		Assert.Equal(new Vector2(-300f, 200f), Pos("G0"));

		DragOnto("L0", new Vector2(0f, 300f));
		DragOnto("G0", Vector2.zero);
		Assert.Equal(new Vector2(-25f, 0f), Pos("G0"));
		Assert.Equal(new Vector2(25f, 0f), Pos("L1"));
	}

	[Fact]
	public void TheRaftSailsOnlyLoadedAndRefusesInputUnderWay () {
		// A tap on the empty raft does nothing. Once it is loaded, a second tap and a drag while
		// it sails are refused, and afterwards it rests at 300 with L0 across and L1 still on the
		// start bank.
		EventSystem.Click(PzFind("Raft"));
		EngineHost.Frames(60);
		Assert.Equal(Vector2.zero, Pos("Raft"));

		DragOnto("L0", Vector2.zero);
		DragOnto("G0", Vector2.zero);
		EventSystem.Click(PzFind("Raft"));
		EngineHost.Frames(5);
		EventSystem.Click(PzFind("Raft"));
		Assert.False(EventSystem.Drag(PzFind("L1"), Vector2.zero, new Vector2(300f, 0f)));
		EngineHost.Frames(60);

		Assert.Equal(new Vector2(300f, 0f), Pos("Raft"));
		Assert.Equal(-1, Bank("L0"));
		Assert.Equal(1, Bank("L1"));
	}
}
