using System.Collections.Generic;
using UnityEngine;
using Norvelix;

/// <summary>
/// The scene step that plays the current scene's dialogues through the DialogManager, one line a
/// tap; after the last line the game moves to the next scene.
/// </summary>
public class BlytheDialogController : MonoBehaviour, IGameStep {
	public DialogManager m_dialogManager;
	private IGameStarter m_gameStarter;
	private BlythePersisters m_persisters;
	private SequenceController<DialogSequenceData> m_dialogues;

	/// <summary>
	/// Called by a tap on the dialogue screen: completes or advances the current line, starts the
	/// next dialogue when one ends, and moves to the next scene after the last. A tap during a
	/// screen transition is ignored.
	/// </summary>
	public void NextDialog () {
		if (null == m_dialogues || m_gameStarter.GetController<BlytheSceneController>().m_sceneController.IsTransitioning() || m_dialogManager.NextDialog())
			return;
		if (m_dialogues.Count() > 0) {
			m_dialogManager.SetDialogData(m_dialogues.DequeueSequence());
			m_dialogManager.NextDialog();
		} else {
			m_dialogues = null;
			m_gameStarter.GetController<BlytheSceneController>().SetNextScene();
		}
	}

	#region IGameStep implementations

	public string GetStepId () {
		return "DialogScreen";
	}

	public void InitGameStep (IGameStarter gameStarter) {
		m_gameStarter = gameStarter;
		m_persisters = gameStarter.GetGameEngine().GetSystem<BlythePersisters>();
		m_dialogManager.Init(gameStarter);
	}

	public bool HasStep () {
		return null != m_persisters.CurrentScene.m_dialogues && m_persisters.CurrentScene.m_dialogues.Count > 0;
	}

	public void SetStep () {
		List<DialogSequenceData> dialogues = m_persisters.CurrentScene.m_dialogues;
		m_dialogues = new SequenceController<DialogSequenceData>(dialogues.GetRange(1, dialogues.Count - 1));
		m_dialogManager.SetDialogData(dialogues[0]);
		m_dialogManager.NextDialog();
	}
	#endregion
}
