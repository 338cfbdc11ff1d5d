using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Norvelix
{
    /// <summary>
    /// Holds every system of the game: the LocalizationManager it creates itself, and the ISystem
    /// components found on m_systemObjects. Systems are all initialised, then all started, once.
    /// </summary>
    public class GameEngine : MonoBehaviour
    {
        #region Members
        public static GameEngine Instance;

        /// <summary>
        /// Resources folder that holds the localized text files.
        /// </summary>
        public string m_localizationFolder = "localization";

        /// <summary>
        /// Scene objects whose ISystem components the engine runs.
        /// </summary>
        public List<GameObject> m_systemObjects = new List<GameObject>();

        private List<ISystem> m_systems = new List<ISystem>();
        private bool m_hasInit;
        #endregion

        #region MONO
        void Awake()
        {
            Instance = this;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>
        /// Runs after every Awake of the scene, so BlytheSettings.Instance is set by then.
        /// </summary>
        void Start()
        {
            InitEngine();
        }

        void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
        #endregion

        #region Access
        /// <summary>
        /// Inits then starts every system. Only the first call does anything, so a game starter
        /// may call it before the engine's own Start.
        /// </summary>
        public void InitEngine()
        {
            if (m_hasInit)
            {
                return;
            }
            m_hasInit = true;

            m_systems.Add(new LocalizationManager(BlytheConstants.LOCALIZED_LANGUAGES, m_localizationFolder, BlytheConstants.LOCALIZED_TEXT_NAME));
            for (int i = 0; i < m_systemObjects.Count; i++)
            {
                m_systems.AddRange(m_systemObjects[i].GetComponents<ISystem>());
            }

            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].InitSystem(this);
            }

            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].StartSystem();
            }
        }

        /// <summary>
        /// Returns the first system of type T, or default when there is none.
        /// </summary>
        public T GetSystem<T>()
        {
            for (int i = 0; i < m_systems.Count; i++)
            {
                if (m_systems[i] is T)
                {
                    return (T)m_systems[i];
                }
            }

            return default(T);
        }
        #endregion

        #region Callbacks
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            for (int i = 0; i < m_systems.Count; i++)
            {
                m_systems[i].OnChangeScene(scene.buildIndex);
            }
        }
        #endregion
    }
}
