/*
 * Runs one puzzle screen and the generators on it. InitPuzzleEntity stores the game starter, data
 * and controller, initializes each generator found on m_puzzleGeneratorObjects keyed by its data
 * id, then replaces each generator's data with the saved entry of the same id. It also registers
 * observers. OnCompleteInitPuzzles lets the generators finish and enables Update, which then
 * updates every generator each frame. Generators report back through SetPuzzleGeneratorSolved and
 * CheckPuzzleGeneratorsHaveSolved. The latter marks the entity solved and tells the controller
 * once all generators are solved.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Norvelix
{
	[Serializable]
	public struct OnSolvedPuzzleEntityEvent
	{
		public string m_puzzleId;

		public OnSolvedPuzzleEntityEvent(string id)
		{
			this.m_puzzleId = id;
		}
	}

	[Serializable]
	public struct OnSolvedPuzzleGeneratorEvent
	{
		public string m_puzzleGeneratorId;

		public OnSolvedPuzzleGeneratorEvent(string id)
		{
			this.m_puzzleGeneratorId = id;
		}
	}

	public class PuzzleEntity : MonoBehaviour
	{
		public PuzzleEntityData m_puzzleEntityData;
		public List<GameObject> m_puzzleGeneratorObjects = new List<GameObject>();
		private IGameStarter m_gameStarter;
		public Component m_transitionableComponent;

		ITransitionable m_transitionable;
		private Dictionary<string, IPuzzleGenerator> m_puzzleGenerators = new Dictionary<string, IPuzzleGenerator>();

		private BlythePuzzleController m_puzzleController;

		/// <summary>
		/// Events sent before initialization finishes are dropped, because this becomes true only
		/// at the end of InitInternal.
		/// </summary>
		public bool m_canProcessEvent { get; set; }

		private MessageManager m_messageManager = new MessageManager();

		public List<GameObject> m_puzzleObserverObjects = new List<GameObject>();

		public bool CanUpdate { get; private set; }

		public bool IsBusy()
		{
			bool isBusy = false;
			foreach (var kv in m_puzzleGenerators)
			{
				// True as soon as any generator is busy.
				if (kv.Value.IsBusy())
				{
					isBusy = true;
					break;
				}
			}

			return isBusy;
		}

		public ITransitionable GetTransitionable()
		{
			return m_transitionable;
		}

		public IGameStarter GetGameStarter()
		{
			return m_gameStarter;
		}

		public void InitPuzzleEntity(IGameStarter gameStarter, PuzzleEntityData data, BlythePuzzleController puzzleController)
		{
			m_gameStarter = gameStarter;
			m_puzzleEntityData = data;
			m_puzzleController = puzzleController;

			// Generators must exist before observers are added.
			InitInternal();

			InitListeners();
		}

		private void InitListeners()
		{
			for (int i = 0; i < m_puzzleObserverObjects.Count; i++)
			{
				var observer = m_puzzleObserverObjects[i].GetComponent<IObserver>();
				if (observer != null)
				{
					m_messageManager.AddObserver(observer);
				}
			}
		}

		private void InitInternal()
		{
			this.m_transitionable = m_transitionableComponent as ITransitionable;

			for (int i = 0; i < m_puzzleGeneratorObjects.Count; i++)
			{
				var puzzleGenerator = m_puzzleGeneratorObjects[i].GetComponent<IPuzzleGenerator>();
				if (puzzleGenerator != null)
				{
					// Init runs before saved data is applied below, so during Init a generator
					// still holds its own default data.
					puzzleGenerator.Init(this);
					// The key is the generator's own id, which matches the saved entry that
					// replaces it. Ids must be unique, because Dictionary.Add throws on a
					// duplicate key.
					m_puzzleGenerators.Add(puzzleGenerator.GetPuzzleGeneratorData().m_id, puzzleGenerator);
				}
			}

			for (int i = 0; i < m_puzzleEntityData.m_puzzleDatas.Count; i++)
			{
				if (m_puzzleGenerators.ContainsKey(m_puzzleEntityData.m_puzzleDatas[i].m_id))
				{
					m_puzzleGenerators[m_puzzleEntityData.m_puzzleDatas[i].m_id].SetPuzzleGeneratorData(m_puzzleEntityData.m_puzzleDatas[i]);
				}
			}

			m_canProcessEvent = true;

			// An entity with no generator objects counts as solved at once. The check counts
			// objects, not the generators found on them.
			if (m_puzzleGeneratorObjects.Count == 0)
			{
				m_puzzleEntityData.m_hasSolved = true;
			}
		}

		public void OnCompleteInitPuzzles()
		{
			foreach (var kv in m_puzzleGenerators)
			{
				kv.Value.OnDoneInitAll();
			}

			// Gates Update, so generators are not updated before all of them are initialized.
			this.CanUpdate = true;
		}

		private void Update()
		{
			if (!CanUpdate)
			{
				return;
			}

			foreach (var kv in m_puzzleGenerators)
			{
				kv.Value.UpdatePuzzleGenerator();
			}
		}

		public void AddPuzzleObserver(IObserver observer)
		{
			m_messageManager.AddObserver(observer);
		}

		public void ProcessEvent<T>(T msg)
		{
			if (!m_canProcessEvent)
			{
				return;
			}

			m_messageManager.BroadcastMessage<T>(msg);
		}

		public void SetPuzzleGeneratorSolved(string puzzleGeneratorId)
		{
			ProcessEvent<OnSolvedPuzzleGeneratorEvent>(new OnSolvedPuzzleGeneratorEvent(puzzleGeneratorId));
		}

		public void SetPuzzleEntitySolved(string puzzleId)
		{
			ProcessEvent<OnSolvedPuzzleEntityEvent>(new OnSolvedPuzzleEntityEvent(puzzleId));
		}

		public void CheckPuzzleGeneratorsHaveSolved()
		{
			// With no generators this stays true, so the entity is marked solved and the
			// controller is told.
			bool hasSolved = true;
			foreach (var kv in m_puzzleGenerators)
			{
				if (!kv.Value.GetPuzzleGeneratorData().m_hasSolved)
				{
					hasSolved = false;
				}
			}

			if (hasSolved)
			{
				m_puzzleEntityData.m_hasSolved = true;

				m_puzzleController.CheckAllPuzzleSolved(m_puzzleEntityData.m_id);
			}
		}

		public bool HasAllPuzzleEntitiesSolved()
		{
			return m_puzzleController.HasAllPuzzleSolved();
		}

		public bool CheckPuzzleGeneratorHasSolved(string id)
		{
			bool hasSolved = false;

			IPuzzleGenerator gen;
			if (m_puzzleGenerators.TryGetValue(id, out gen))
			{
				hasSolved = gen.GetPuzzleGeneratorData().m_hasSolved;
			}

			return hasSolved;
		}

		public bool CheckPuzzleEntityHasSolved(string puzzleEntId)
		{
			return m_puzzleController.HasPuzzleSolved(puzzleEntId);
		}

		public void SwitchPuzzleEntity(string id)
		{
			m_puzzleController.SwitchPuzzleEntity(id);
		}

		public PuzzleEntityData GetPuzzleEntityData()
		{
			// The list is rebuilt from the live generators, in object order, each time saved data
			// is requested.
			m_puzzleEntityData.m_puzzleDatas = new List<PuzzleGeneratorData>();

			for (int i = 0; i < m_puzzleGeneratorObjects.Count; i++)
			{
				var puzzleGenerator = m_puzzleGeneratorObjects[i].GetComponent<IPuzzleGenerator>();
				if (puzzleGenerator != null)
				{
					m_puzzleEntityData.m_puzzleDatas.Add(puzzleGenerator.GetPuzzleGeneratorData());
				}
			}

			return m_puzzleEntityData;
		}
	}
}
