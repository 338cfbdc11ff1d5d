/*
 * Covers localization. The constructor builds an inactive menu root holding a GameEngine and a
 * LocTextsManager, and each test adds LocText children before activating it, so both start with
 * the texts already registered. One test reads the shipped texts through the engine. Another
 * writes small files under a temporary Resources folder and calls LocalizationManager directly.
 * The last wires the language buttons to settings and texts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Norvelix;
using Xunit;

public class LocalizationTests : EngineTest {
	private GameObject m_root;
	private GameEngine m_engine;
	private LocTextsManager m_texts;

	public LocalizationTests () {
		m_root = Child(null, "Menu");
		m_root.SetActive(false);
		m_engine = Child(m_root, "Engine").AddComponent<GameEngine>();
		m_texts = Child(m_root, "Texts").AddComponent<LocTextsManager>();
	}

	/// <summary>
	/// Adds the text to the manager's list, which is what SetTexts updates.
	/// </summary>
	private LocText LocText (string textId) {
		LocText text = Child(m_texts.gameObject, textId).AddComponent<LocText>();
		text.m_text = text.gameObject.AddComponent<Text>();
		text.m_textId = textId;
		m_texts.m_locTexts.Add(text);
		return text;
	}

	[Fact]
	public void EngineLoadsTheShippedTextsAndLocTextsShowThem () {
		LocText title = LocText("iap_full_game_title"), missing = LocText("no_such_text");
		m_root.SetActive(true);
		EngineHost.Frame();

		m_texts.Setup(m_engine.GetSystem<LocalizationManager>());
		m_texts.SetTexts("fr");
		Assert.Equal("Jeu complet", title.m_text.text);
		// An id found in no file shows DEFAULT_LOC_TEXT instead of failing.
		Assert.Equal(LocalizationManager.DEFAULT_LOC_TEXT, missing.m_text.text);
		m_texts.SetTexts("en");
		Assert.Equal("Full game", title.m_text.text);
	}

	[Theory]
	[InlineData("fr", "both", "both-fr")]
	[InlineData("fr", "enOnly", "enOnly-en")]
	[InlineData("fr", "none", "??")]
	[InlineData("de", "both", "??")]
	[InlineData("fr", "", "??")]
	public void TextsComeFromTheLanguageThenTheDefault (string lang, string textId, string expected) {
		string dataPath = Application.dataPath;
		string folder = Path.Combine(m_saveFolder, "Resources", "loc");
		Directory.CreateDirectory(folder);
		// Files are named with the "t_" prefix plus the language code under "loc", matching the
		// folder and prefix given to the constructor.
		File.WriteAllText(Path.Combine(folder, "t_en.json"), "{\"both\": \"both-en\", \"enOnly\": \"enOnly-en\"}");
		File.WriteAllText(Path.Combine(folder, "t_fr.json"), "{\"both\": \"both-fr\"}");
		try {
			Application.dataPath = m_saveFolder;
			Dictionary<string, string> languages = new Dictionary<string, string>() { { "english", "en" }, { "french", "fr" } };
			LocalizationManager loc = new LocalizationManager(languages, "loc", "t_");
			Assert.Equal(expected, loc.GetLocalizedText(lang, textId));
		} finally {
			Application.dataPath = dataPath;
		}
	}

	[Fact]
	public void ChoosingALanguageSetsSettingsLightsItsButtonAndRefreshesTexts () {
		// Persisters and TextureManager are registered on the engine before activation, so Setup
		// can reach the settings and the button sprites.
		GameObject systems = Child(m_root, "Systems");
		BlythePersisters persisters = systems.AddComponent<BlythePersisters>();
		systems.AddComponent<TextureManager>();
		m_engine.m_systemObjects.Add(systems);
		LocText title = LocText("iap_full_game_title");

		GameObject prefab = new GameObject("LangButton");
		prefab.SetActive(false);
		GameObject glow = Child(prefab, "Glow");
		SelectLangButton button = prefab.AddComponent<SelectLangButton>();
		button.m_buttonImage = prefab.AddComponent<Image>();
		button.m_glow = glow;
		// The inactive prefab is both registered under this resource path and handed to the
		// controller directly.
		EngineHost.RegisterPrefab("Prefabs/LangButton", prefab);
		SelectLangController select = Child(m_root, "SelectLang").AddComponent<SelectLangController>();
		select.LanguageButtonPrefab = prefab;
		select.LanguageButtonLayout = Child(m_root, "Layout").AddComponent<HorizontalLayoutGroup>();
		m_root.SetActive(true);
		EngineHost.Frame();

		// Set before Setup, so the first glow and texts follow the saved language.
		persisters.GetSettingsData().Lang = "it";
		m_texts.Setup(m_engine.GetSystem<LocalizationManager>());
		select.AddListener(m_texts);
		select.Setup(m_engine);
		Dictionary<string, SelectLangButton> buttons = select.LanguageButtonLayout.GetComponentsInChildren<SelectLangButton>().ToDictionary(x => x.gameObject.name);
		// Buttons appear in this order, and Italian glows because the saved language is "it".
		Assert.Equal(new[] { "button_english", "button_spanish", "button_french", "button_italian" }, buttons.Keys);
		Assert.True(buttons["button_italian"].m_glow.activeSelf);
		Assert.Equal("Gioco completo", title.m_text.text);

		SelectLangButton french = buttons["button_french"];
		Assert.Equal("button_french", french.m_buttonImage.sprite.name);
		// One tap on French sets Lang to "fr", refreshes texts through the listener, and leaves
		// only French glowing.
		Assert.True(EventSystem.Click(french.gameObject));
		Assert.Equal("fr", persisters.GetSettingsData().Lang);
		Assert.Equal("Jeu complet", title.m_text.text);
		foreach (SelectLangButton each in buttons.Values)
			Assert.Equal(each == french, each.m_glow.activeSelf);
	}
}
