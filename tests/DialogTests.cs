using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Norvelix;
using Xunit;

public class DialogTests : EngineTest {
	private BlythePersisters m_persisters;
	private DialogManager m_dialog;
	private DialogEntity m_blythe, m_grandpa;

	public DialogTests () {
		GameObject root = Child(null, "Scene");
		root.SetActive(false);
		GameObject systems = Child(root, "Systems");
		m_persisters = systems.AddComponent<BlythePersisters>();
		systems.AddComponent<TextureManager>();
		GameEngine engine = Child(root, "Engine").AddComponent<GameEngine>();
		engine.m_systemObjects.Add(systems);
		BlytheGameStarter starter = Child(root, "Starter").AddComponent<BlytheGameStarter>();
		starter.m_gameEngine = engine;
		m_dialog = Child(root, "Dialog").AddComponent<DialogManager>();
		m_dialog.m_duration = 1f;
		m_blythe = Speaker("Speaker0");
		m_grandpa = Speaker("Speaker1");
		root.SetActive(true);
		EngineHost.Frame();
		m_dialog.Init(starter);
	}

	private DialogEntity Speaker (string name) {
		GameObject slot = Child(m_dialog.gameObject, name);
		DialogEntity entity = slot.AddComponent<DialogEntity>();
		entity.m_actorName = Child(slot, "Name").AddComponent<Text>();
		entity.m_actorImage = Child(slot, "Actor").AddComponent<Image>();
		entity.m_text = Child(slot, "Line").AddComponent<Text>();
		m_dialog.m_dialogEntities.Add(entity);
		return entity;
	}

	private static DialogSequenceData Sequence (params string[] lines) {
		DialogSequenceData data = new DialogSequenceData();
		data.m_dialogActors.Add(new DialogEntityData() { m_entityId = "blythe", m_actorName = "Blythe", m_actorSprite = "actor_blythe" });
		data.m_dialogActors.Add(new DialogEntityData() { m_entityId = "grandpa", m_actorName = "Grandpa", m_actorSprite = "actor_grandpa" });
		for (int i = 0; i < lines.Length; i += 2)
			data.m_dialogs.Add(new DialogData() { m_entityId = lines[i], m_textId = lines[i + 1] });
		return data;
	}

	[Fact]
	public void LinesTypeIntoTheirSpeakerAndACallMidLineCompletesIt () {
		m_dialog.SetDialogData(Sequence("blythe", "dlg_attic_1", "grandpa", "dlg_attic_2"));
		Assert.Equal("Grandpa", m_grandpa.m_actorName.text);
		Assert.Equal("actor_blythe", m_blythe.m_actorImage.sprite.name);

		Assert.True(m_dialog.NextDialog());
		EngineHost.Frames(30);
		string typed = m_blythe.m_text.text;
		Assert.True(typed.Length > 0 && "Grandpa, what is up here?".StartsWith(typed) && typed.Length < 25, typed);

		Assert.True(m_dialog.NextDialog());
		Assert.Equal("Grandpa, what is up here?", m_blythe.m_text.text);
		Assert.Equal("", m_grandpa.m_text.text);

		Assert.True(m_dialog.NextDialog());
		Assert.Equal("", m_grandpa.m_text.text);
		EngineHost.Frames(70);
		Assert.Equal("Old lamps, and older secrets.", m_grandpa.m_text.text);
		Assert.False(m_dialog.NextDialog());
		Assert.Equal("Grandpa, what is up here?", m_blythe.m_text.text);
	}

	[Fact]
	public void TheCallAfterALineFinishedTypingShowsTheNextLine () {
		m_dialog.SetDialogData(Sequence("blythe", "dlg_attic_1", "grandpa", "dlg_attic_2"));
		m_dialog.NextDialog();
		EngineHost.Frames(70);
		Assert.True(m_dialog.NextDialog());
		EngineHost.Frames(70);
		Assert.Equal("Old lamps, and older secrets.", m_grandpa.m_text.text);
	}

	[Fact]
	public void LinesUseTheSettingsLanguageAndUnknownSpeakersShowNothing () {
		m_dialog.SetDialogData(Sequence("blythe", "dlg_attic_1", "nobody", "dlg_attic_2", "grandpa", "dlg_attic_3"));
		m_persisters.GetSettingsData().Lang = "fr";
		m_dialog.NextDialog();
		m_dialog.NextDialog();
		Assert.Equal("Grand-père, qu'y a-t-il là-haut ?", m_blythe.m_text.text);

		Assert.True(m_dialog.NextDialog());
		EngineHost.Frames(70);
		Assert.Equal("", m_grandpa.m_text.text);
		Assert.Equal("Grand-père, qu'y a-t-il là-haut ?", m_blythe.m_text.text);

		m_persisters.GetSettingsData().Lang = "it";
		m_dialog.NextDialog();
		m_dialog.NextDialog();
		m_dialog.NextDialog();
		Assert.Equal("Allora accendiamole.", m_grandpa.m_text.text);
	}
}
