/*
 * Checks two image components outside the game flow. SaveableImage copies a RenderPersistent's
 * visibility, size, position, colour, rotation, scale and sprite onto a UI Image. ChangeableImage
 * runs its transition when the puzzle it watches is solved. The first test gives the scene a
 * GameEngine with a TextureManager system so the sprite name can be resolved, and the second
 * leaves the engine out and expects no sprite.
 */
using Norvelix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ImageTests : EngineTest {
	static RenderPersistent Render () {
		// m_isVisible is false, which is why the tests expect the Image to end up disabled.
		RenderData render = new RenderData { m_isVisible = false, m_size = new Vec2(40f, 20f), m_color = Color.red, m_spriteName = "item_key" };
		TransformData transform = new TransformData { m_pos = new Vec2(5f, 6f), m_rotation = 90f, m_scale = new Vec2(2f, 3f) };
		return new RenderPersistent("key", render, transform);
	}

	Image SaveableImage (GameObject root) {
		GameObject obj = Child(root, "Image");
		Image image = obj.AddComponent<Image>();
		obj.AddComponent<SaveableImage>().m_image = image;
		return image;
	}

	[Fact]
	public void SaveableImageAppliesARenderPersistent () {
		GameObject root = Child(null, "Scene");
		// The root stays inactive while components are added, so they wake only once wiring is
		// complete, at SetActive(true).
		root.SetActive(false);
		GameObject systems = Child(root, "Systems");
		systems.AddComponent<TextureManager>();
		Child(root, "Engine").AddComponent<GameEngine>().m_systemObjects.Add(systems);
		Image image = SaveableImage(root);
		root.SetActive(true);
		EngineHost.Frame();

		image.GetComponent<SaveableImage>().SetSaveableData(Render());
		Assert.False(image.enabled);
		Assert.Equal(new Vector2(40f, 20f), image.rectTransform.GetSize());
		Assert.Equal(new Vector2(5f, 6f), image.rectTransform.anchoredPosition);
		Assert.Equal(Color.red, image.color);
		Assert.Equal(90f, image.rectTransform.eulerAngles.z, 3);
		Assert.Equal(new Vector3(2f, 3f, 1f), image.rectTransform.localScale);
		Assert.Equal("item_key", image.sprite.name);
	}

	[Fact]
	public void WithoutAnEngineTheSpriteIsKept () {
		GameObject root = Child(null, "Scene");
		root.SetActive(false);
		Image image = SaveableImage(root);
		root.SetActive(true);
		image.GetComponent<SaveableImage>().SetSaveableData(Render());
		Assert.False(image.enabled);
		Assert.Null(image.sprite);
	}

	static float Alpha (PuzzleEntity entity, string puzzleId) {
		ChangeableImage[] images = entity.GetComponentsInChildren<ChangeableImage>(true);
		return System.Array.Find(images, x => x.m_puzzleEntityId == puzzleId).GetComponent<CanvasGroup>().alpha;
	}

	/// <summary>
	/// Registered as a puzzle observer on the shared prefab, so every puzzle built from it carries
	/// one such image for each watched id.
	/// </summary>
	static void AddChangeable (GameObject prefab, string puzzleId) {
		GameObject obj = Child(prefab, puzzleId);
		obj.AddComponent<Transitionable>().m_transitionObjects.Add(GameScene.Fade(obj, "Lit", 0.25f, 0.2f));
		ChangeableImage image = obj.AddComponent<ChangeableImage>();
		image.m_puzzleEntityId = puzzleId;
		image.m_onSolvedId = "Lit";
		prefab.GetComponent<PuzzleEntity>().m_puzzleObserverObjects.Add(obj);
	}

	[Fact]
	public void ChangeableImagePlaysWhenItsPuzzleIsSolved () {
		GameScene game = GameScene.Build(m_saveFolder);
		GameObject prefab = (GameObject)Resources.Load("PuzzlePrefabs/" + GameScene.TOGGLE_PUZZLE);
		AddChangeable(prefab, "attic_lamps");
		AddChangeable(prefab, "elsewhere");
		game.Activate();
		game.Settle();

		PuzzleEntity lamps = game.GetShownPuzzle();
		foreach (ToggleUnit unit in lamps.GetComponentsInChildren<ToggleUnit>()) {
			if (unit.m_shouldSelected)
				EventSystem.Click(unit.gameObject);
		}
		game.Settle();
		// Extra frames let the fade finish before alphas are read.
		EngineHost.Frames(30);
		Assert.True(lamps.m_puzzleEntityData.m_hasSolved);
		// After the lamps are solved, the remaining first child is the shutters puzzle.
		PuzzleEntity shutters = game.m_puzzleParent.transform.GetChild(0).GetComponent<PuzzleEntity>();
		Assert.Equal("attic_shutters", shutters.m_puzzleEntityData.m_id);
		// Only the image watching the solved id changes, to 0.25. The one watching "elsewhere" and
		// the copy inside the solved puzzle itself both stay at 1.
		Assert.Equal(0.25f, Alpha(shutters, "attic_lamps"), 3);
		Assert.Equal(1f, Alpha(shutters, "elsewhere"));
		Assert.Equal(1f, Alpha(lamps, "attic_lamps"));
	}
}
