/*
 * Plays the scene's own toggle puzzle, since no prefab is built. Taps select or unselect units,
 * and the puzzle is solved when exactly the wanted set is selected, which these tests show to be
 * units 0 and 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Norvelix;

public class PzToggleTests : PzPuzzleTest {
	private ToggleUnit[] m_units;

	public PzToggleTests () {
		Play();
		m_units = m_entity.GetComponentsInChildren<ToggleUnit>();
	}

	[Fact]
	public void TappingTheWantedUnitsSolvesThePuzzle () {
		EventSystem.Click(m_units[0].gameObject);
		EventSystem.Click(m_units[2].gameObject);
		EngineHost.Frames(5);

		Assert.True(Solved);
	}

	[Fact]
	public void ASecondTapUnselectsAndAnExtraUnitKeepsItUnsolved () {
		// Tapping 0 twice leaves it unselected, so 2 alone is not enough. Adding 1 to 0 and 2 is
		// one too many, and tapping 1 off then solves it.
		EventSystem.Click(m_units[0].gameObject);
		EventSystem.Click(m_units[0].gameObject);
		EventSystem.Click(m_units[2].gameObject);
		EngineHost.Frames(5);
		Assert.False(m_units[0].ToggleFlag());
		Assert.False(Solved);

		EventSystem.Click(m_units[0].gameObject);
		EventSystem.Click(m_units[1].gameObject);
		EngineHost.Frames(5);
		Assert.False(Solved);

		EventSystem.Click(m_units[1].gameObject);
		EngineHost.Frames(5);
		Assert.True(Solved);
	}

	[Fact]
	public void TapsAreRefusedOnceSolved () {
		EventSystem.Click(m_units[0].gameObject);
		EventSystem.Click(m_units[2].gameObject);
		EngineHost.Frames(5);

		// After the puzzle is solved, taps change no flags: 1 stays off and 0 stays on.
		EventSystem.Click(m_units[1].gameObject);
		EventSystem.Click(m_units[0].gameObject);

		Assert.False(m_units[1].ToggleFlag());
		Assert.True(m_units[0].ToggleFlag());
	}
}
