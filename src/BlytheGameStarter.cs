using System.Collections.Generic;
using UnityEngine;
using Norvelix;

/// <summary>
/// The game scene's IGameStarter: once the engine's systems are initialised and started, it inits
/// the scene's controllers, then starts them, both in the order of m_gameControllerObjects.
/// </summary>
public class BlytheGameStarter : MonoBehaviour, IGameStarter {
	public GameEngine m_gameEngine;
	public List<GameObject> m_gameControllerObjects = new List<GameObject>();
	private List<IGameController> m_gameControllers = new List<IGameController>();

	/// <summary>
	/// Start comes after every Awake of the scene. Every controller is listed before any is
	/// initialised, so GetController works inside InitGameController.
	/// </summary>
	void Start () {
		if (m_gameEngine == null)
			m_gameEngine = GameEngine.Instance;
		m_gameEngine.InitEngine();
		for (int i = 0; i < m_gameControllerObjects.Count; i++) {
			IGameController com = m_gameControllerObjects[i].GetComponent<IGameController>();
			if (com != null) {
				m_gameControllers.Add(com);
			} else {
				Debug.LogError(m_gameControllerObjects[i].name + " is not a IGameController !");
			}
		}
		for (int i = 0; i < m_gameControllers.Count; i++) {
			m_gameControllers[i].InitGameController(this);
		}
		for (int i = 0; i < m_gameControllers.Count; i++) {
			m_gameControllers[i].StartGameController();
		}
	}

	#region IGameStarter implementations

	public GameEngine GetGameEngine () {
		return m_gameEngine;
	}

	/// <summary>
	/// The first controller of type T, or default when there is none.
	/// </summary>
	public T GetController<T> () {
		for (int i = 0; i < m_gameControllers.Count; i++) {
			if (m_gameControllers[i] is T)
				return (T)m_gameControllers[i];
		}
		return default(T);
	}
	#endregion

}
