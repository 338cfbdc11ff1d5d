/*
 * Decides whether a puzzle generator can be played and when it becomes solved. Setup must run
 * first, because the other members read the entity and generator it stores. Each frame
 * UpdatePuzzleChecker shows the skip button only while CanPlay holds. Once every solve condition
 * reports solved, it marks the generator data solved, tells the entity, optionally switches entity
 * and plays a sound. CanPlay requires that the generator is not yet solved, that every listed
 * dependency is solved and that every registered playability condition agrees.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Norvelix
{
	[DisallowMultipleComponent]
	public class PuzzleChecker : MonoBehaviour, IPuzzleChecker
	{
		private PuzzleEntity m_puzzleEntity;
		private IPuzzleGenerator m_puzzleGenerator;
		private List<IPuzzleSolveCondition> m_solveConditions = new List<IPuzzleSolveCondition>();

		private PostPuzzleSolvedProcessor m_postProcessor;

		[Tooltip("should switch to this puzzle entity on solved")]
		public string m_switchToPuzzleEntityId;

		[Tooltip ("all the triggers wont be processed until the other puzzle generators with these ids have been solved")]
		public List<string> m_puzzleGeneratorDependencyIds = new List<string>();

		public List<string> m_puzzleEntityDependencyIds = new List<string>();

		public List<GameObject> m_postTransitionableObjects = new List<GameObject>();
		private List<IPuzzlePlayabilityCondition> m_playabilityConditions = new List<IPuzzlePlayabilityCondition>();

		public SfxComponent m_sfxPuzzleSolved;
		public GameObject m_skipButton;

		public void SkipPuzzle()
		{
			var gameEngine = m_puzzleEntity.GetGameStarter().GetGameEngine();

			// With IAP on and the free version, the purchase window opens instead of the skip
			// prompt.
			if (BlytheSettings.Instance.IS_IAP_ON)
			{
				var iapVer = gameEngine.GetSystem<BlythePersisters>().GetIapData().GetIapVersion();
				if (iapVer == IapData.IAP_FREE_VERSION)
				{
					gameEngine.GetSystem<BlythePurchaseWindow>().Show(true);
					return;
				}
			}

			var alert = gameEngine.GetSystem<AlertManager>().GetAlertWindow();
			alert.ShowAlert("Do you want to skip the mini game?")
				.SetCallbackYes(true, () =>
				{
					// Checked again inside the callback because state may change while the alert
					// is open.
					if (!CanPlay())
					{
						return;
					}

					for (int i = 0; i < m_solveConditions.Count; i++)
					{
						// Only the conditions are marked here; the next UpdatePuzzleChecker sees
						// them all solved and completes the puzzle.
						m_solveConditions[i].SetSolved();
					}
				})
				.SetCallbackNo(true);
		}

		private bool CheckPuzzleSolved()
		{
			// With no conditions this returns true, so such a generator completes on its first
			// update.
			for (int i = 0; i < m_solveConditions.Count; i++)
			{
				if (!m_solveConditions[i].HasSolved())
				{
					return false;
				}
			}

			return true;
		}

		private void SetPuzzleSolved()
		{
			//solved!
			m_puzzleGenerator.GetPuzzleGeneratorData().m_hasSolved = true;
			// The data flag is set first so that the entity's all-generators check counts this
			// one.
			m_puzzleEntity.SetPuzzleGeneratorSolved(m_puzzleGenerator.GetPuzzleGeneratorData().m_id);
			m_puzzleEntity.CheckPuzzleGeneratorsHaveSolved();

			//switch to the new puzzle entity
			if (!string.IsNullOrEmpty(m_switchToPuzzleEntityId))
			{
				m_puzzleEntity.SwitchPuzzleEntity(m_switchToPuzzleEntityId);
			}

			if (null != m_sfxPuzzleSolved)
			{
				m_sfxPuzzleSolved.Play();
			}
		}

		public void Setup(PuzzleEntity puzzleEntity, IPuzzleGenerator puzzleGenerator, List<IPuzzleSolveCondition> solveConditions)
		{
			this.m_puzzleEntity = puzzleEntity;
			this.m_puzzleGenerator = puzzleGenerator;

			// Copied, so later changes to the caller's list do not affect this checker.
			this.m_solveConditions = new List<IPuzzleSolveCondition>(solveConditions);

			this.m_postProcessor = new PostPuzzleSolvedProcessor(m_postTransitionableObjects);

			if (null != m_sfxPuzzleSolved)
			{
				m_sfxPuzzleSolved.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
			}
		}

		#region IPuzzleChecker implementation

		public bool CanPlay()
		{
			if (HasSolved())
			{
				return false;
			}

			for (int i = 0; i < m_puzzleGeneratorDependencyIds.Count; i++)
			{
				// An id this entity does not know counts as unsolved and blocks play.
				if (!m_puzzleEntity.CheckPuzzleGeneratorHasSolved(m_puzzleGeneratorDependencyIds[i]))
				{
					return false;
				}
			}

			for (int i = 0; i < m_puzzleEntityDependencyIds.Count; i++)
			{
				if (!m_puzzleEntity.CheckPuzzleEntityHasSolved(m_puzzleEntityDependencyIds[i]))
				{
					return false;
				}
			}

			for (int i = 0; i < m_playabilityConditions.Count; i++)
			{
				if (!m_playabilityConditions[i].CanPlayPuzzle())
				{
					return false;
				}
			}

			return true;
		}

		public bool HasSolved()
		{
			return m_puzzleGenerator.GetPuzzleGeneratorData().m_hasSolved;
		}

		public bool UpdatePuzzleChecker()
		{
			if (null != m_skipButton)
			{
				m_skipButton.SetActive(CanPlay());
			}

			// Short-circuiting means the post processor updates only once all conditions hold and
			// the generator is not yet marked. SetPuzzleSolved waits until it returns false. The
			// HasSolved guard keeps the completion from running twice.
			if (CheckPuzzleSolved() && !HasSolved() && !m_postProcessor.UpdatePostProcessor())
			{
				SetPuzzleSolved();

				// False only on the call that completed the puzzle.
				return false;
			}

			return true;
		}

		public bool IsBusy()
		{
			return m_postProcessor.IsBusy();
		}

		public void AddPlayabilityCondition(IPuzzlePlayabilityCondition playCondition)
		{
			m_playabilityConditions.Add(playCondition);
		}

		public void AddSolveCondition(IPuzzleSolveCondition solveCondition)
		{
			m_solveConditions.Add(solveCondition);
		}

		#endregion


	}
}
