/*
 * Runs a toggle puzzle. Init gathers ToggleUnit components, either from the inspector list or,
 * when that list is empty, from this object and its children. It sets each one up with this
 * generator and registers all of them as solve conditions with the required checker. Taps on a
 * unit come back through Process, which refuses them while the checker disallows play and
 * otherwise passes the unit to a ToggleController and plays the optional sound. Init must come
 * before the other calls, because it creates the controller and fetches the checker.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzleToggleable : MonoBehaviour, IPuzzleGenerator
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        private IPuzzleChecker m_puzzleChecker;
        private ToggleController m_toggleController;
        public SfxComponent m_sfxToggle;

        public List<ToggleUnit> m_toggleUnits = new List<ToggleUnit>();

        public PuzzleGeneratorData GetPuzzleGeneratorData()
        {
            return m_puzzleGeneratorData;
        }

        public void SetPuzzleGeneratorData(PuzzleGeneratorData data)
        {
            m_puzzleGeneratorData = data;
        }

        public void Init(PuzzleEntity puzzleEntity)
        {
            m_toggleController = new ToggleController();

            // An inspector-filled list takes priority. GetComponentsInChildren also includes this
            // object itself and skips inactive objects.
            if (m_toggleUnits.Count == 0)
            {
                ToggleUnit[] units = GetComponentsInChildren<ToggleUnit>();

                m_toggleUnits = new List<ToggleUnit>(units);
            }

            List<IPuzzleSolveCondition> conditions = new List<IPuzzleSolveCondition>();

            for (int i = 0; i < m_toggleUnits.Count; i++)
            {
                m_toggleUnits[i].Setup(this);
                conditions.Add(m_toggleUnits[i]);
            }

            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, conditions);

            // The sound is optional and gets its AudioManager from the game engine, reached
            // through the puzzle entity.
            if(null != m_sfxToggle)
            {
                m_sfxToggle.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        public void OnDoneInitAll()
        {

        }

        public void UpdatePuzzleGenerator()
        {
            m_puzzleChecker.UpdatePuzzleChecker();
        }

        public bool IsBusy()
        {
            return m_puzzleChecker.IsBusy();
        }

        /// <summary>
        /// Called by ToggleUnit on tap. Only CanPlay is checked, not IsBusy; the return value tells
        /// whether the tap was accepted.
        /// </summary>
        public bool Process(ToggleUnit unit)
        {
            if (m_puzzleChecker.CanPlay() == false) return false;

            m_toggleController.AddToggleable(unit, true);
            if(null != m_sfxToggle)
            {
                m_sfxToggle.Play();
            }
            return true;
        }
    }
}
