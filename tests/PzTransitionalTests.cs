/*
 * Plays the transitional puzzle, where each unit steps through states on tap and the puzzle is
 * solved when every unit reaches its wanted state. StartTransitional builds a picture cycling
 * three item sprites with a fade. It adds either a wheel that turns 90 per tap or an inventory
 * checker that lets the selected item decide the step. Tap clicks a unit and waits 30 frames for
 * its transition to finish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Norvelix;

public class PzTransitionalTests : PzPuzzleTest {
	private readonly Sprite[] m_sprites = {
		Resources.Load<Sprite>("sprites/item_key"), Resources.Load<Sprite>("sprites/item_letter"), Resources.Load<Sprite>("sprites/item_ring")
	};

	/// <summary>
	/// An image unit cycling the three sprites (wanted: the last) and, unless an inventory checker
	/// is set (key steps on, letter steps back), a unit turning by 90 per tap (wanted: 180).
	/// </summary>
	private void StartTransitional (bool withChecker) {
		PuzzleTransitional puzzle = NewPuzzle<PuzzleTransitional>();
		GameObject gen = puzzle.gameObject;
		GameObject imgObj = Child(gen, "Picture");
		TransitionalImageUnit picture = imgObj.AddComponent<TransitionalImageUnit>();
		picture.m_image = imgObj.AddComponent<Image>();
		picture.m_sprites = new List<TransitionalImgData>();
		foreach (Sprite sprite in m_sprites)
			picture.m_sprites.Add(new TransitionalImgData() { Sprt = sprite });
		picture.m_fadeData = new FadeData(1f, new TweenData(0.2f));
		// The wanted sprite is at index 2, so two taps from sprite 0 reach it.
		picture.m_correctSpriteIdx = 2;
		picture.m_image.sprite = m_sprites[0];
		puzzle.m_transitionalUnitObjects.Add(imgObj);
		if (withChecker) {
			puzzle.m_inventoryChecker = gen.AddComponent<TransitionalInventoryChecker>();
			puzzle.m_inventoryChecker.m_shouldNextId = "key";
			puzzle.m_inventoryChecker.m_shouldPrevId = "letter";
		} else {
			GameObject wheel = Child(gen, "Wheel");
			TransitionalTransformUnit unit = wheel.AddComponent<TransitionalTransformUnit>();
			unit.m_image = wheel.GetComponent<Image>();
			unit.m_desiredRotation = 180f;
			unit.m_transitionId = "Turn";
			TransitionTransform turn = wheel.AddComponent<TransitionTransform>();
			turn.m_transitionId = "Turn";
			turn.m_rectTransform = (RectTransform)wheel.transform;
			TransitionTransformData data = new TransitionTransformData();
			data.m_hasRotation = true;
			// A By tween adds 90 on each turn, so two taps reach the wanted 180.
			data.m_rotation = new RotationData(90f, new TweenData(TweenType.By, DG.Tweening.Ease.Linear, 0.2f, 0f, new LoopData(0)));
			turn.m_transformData.Add(data);
			wheel.AddComponent<Transitionable>().m_transitionObjects.Add(turn);
			puzzle.m_transitionalUnitObjects.Add(wheel);
		}
		Play();
	}

	private void Tap (string name, int times) {
		for (int i = 0; i < times; i++) {
			EventSystem.Click(PzFind(name));
			EngineHost.Frames(30);
		}
	}

	private Sprite Shown {
		get { return PzFind("Picture").GetComponent<Image>().sprite; }
	}

	private float Turn {
		get { return PzFind("Wheel").transform.eulerAngles.z; }
	}

	[Fact]
	public void TappingEachUnitToItsWantedStateSolvesIt () {
		StartTransitional(false);
		// Two picture taps reach the last sprite. One wheel tap gives only 90, not yet 180, so the
		// second wheel tap is what solves the puzzle.
		Tap("Picture", 2);
		Tap("Wheel", 1);
		Assert.False(Solved);

		Tap("Wheel", 1);
		Assert.True(Solved);
	}

	[Fact]
	public void TapsWhileAUnitFadesOrTurnsAreIgnored () {
		StartTransitional(false);
		// The second picture tap, and the wheel tap 3 frames after the first, land while the first
		// transitions are still running. Each unit therefore takes only one step, ending on sprite
		// 1 and 90 degrees.
		EventSystem.Click(PzFind("Picture"));
		EventSystem.Click(PzFind("Picture"));
		EventSystem.Click(PzFind("Wheel"));
		EngineHost.Frames(3);
		EventSystem.Click(PzFind("Wheel"));
		EngineHost.Frames(30);

		Assert.Same(m_sprites[1], Shown);
		Assert.Equal(90f, Turn, 3);
	}

	[Fact]
	public void TheSelectedItemStepsTheUnitOnOrBack () {
		StartTransitional(true);
		// The inventory view's item slots are found by their ids, and clicking one selects that
		// item.
		InventoryItem[] slots = m_scene.m_inventoryView.GetComponentsInChildren<InventoryItem>(true);
		GameObject key = System.Array.Find(slots, x => x.GetInventoryId() == "key").gameObject;
		GameObject letter = System.Array.Find(slots, x => x.GetInventoryId() == "letter").gameObject;

		// With no item selected, a tap leaves sprite 0. The key then steps on to sprite 1, the
		// letter steps back to 0, and two key steps reach the wanted last sprite.
		Tap("Picture", 1);
		Assert.Same(m_sprites[0], Shown);

		EventSystem.Click(key);
		Tap("Picture", 1);
		Assert.Same(m_sprites[1], Shown);

		EventSystem.Click(letter);
		Tap("Picture", 1);
		Assert.Same(m_sprites[0], Shown);

		EventSystem.Click(key);
		Tap("Picture", 2);
		Assert.True(Solved);
	}
}
