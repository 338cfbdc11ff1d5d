using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using ListExtensions;

namespace Norvelix
{
    /// <summary>
    /// Rotary phone puzzle. A tap or swipe on a PhoneDial turns the dial plate by that dial's
    /// m_rotationAngle and back, then enters its m_index. Solved once the entered number is
    /// m_number; an entry that does not continue m_number starts the number over.
    /// </summary>
    [RequireComponent(typeof(PuzzleChecker))]
    public class PuzzlePhone : MonoBehaviour, IPuzzleGenerator, IPuzzleSolveCondition, IPuzzlePlayabilityCondition
    {
        public PuzzleGeneratorData m_puzzleGeneratorData;
        public List<PhoneDial> m_dials = new List<PhoneDial>();

        [Tooltip("the number to dial, as the m_index of each dial in order")]
        public List<int> m_number = new List<int>();

        [Tooltip("turns with every dial; when unset the dial itself turns")]
        public RectTransform m_dialPlate;

        [Tooltip("seconds to turn the dial one way")]
        public float m_turnDuration = 0.4f;

        public SfxComponent m_sfxDial;

        private IPuzzleChecker m_puzzleChecker;
        private List<int> m_enteredNumber = new List<int>();
        private bool m_isTurning = false;

        #region IPuzzleGenerator implementation

        public PuzzleGeneratorData GetPuzzleGeneratorData()
        {
            return m_puzzleGeneratorData;
        }

        public void SetPuzzleGeneratorData(PuzzleGeneratorData data)
        {
            m_puzzleGeneratorData = data;
        }

        /// <summary>
        /// The dials are taken from the children when not assigned.
        /// </summary>
        public void Init(PuzzleEntity puzzleEntity)
        {
            if (m_dials.Count == 0)
            {
                m_dials = new List<PhoneDial>(GetComponentsInChildren<PhoneDial>(true));
            }

            for (int i = 0; i < m_dials.Count; i++)
            {
                m_dials[i].Setup(this);
            }

            m_puzzleChecker = GetComponent<IPuzzleChecker>();
            m_puzzleChecker.Setup(puzzleEntity, this, new List<IPuzzleSolveCondition>() { this });
            // No dial is taken while the plate turns.
            m_puzzleChecker.AddPlayabilityCondition(this);

            if (null != m_sfxDial)
            {
                m_sfxDial.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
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

        #endregion

        #region IPuzzleSolveCondition implementation

        public bool HasSolved()
        {
            return m_enteredNumber.IsEqual(m_number);
        }

        public void SetSolved()
        {
            m_enteredNumber = new List<int>(m_number);
        }

        #endregion

        #region IPuzzlePlayabilityCondition implementation

        public bool CanPlayPuzzle()
        {
            return !m_isTurning;
        }

        #endregion

        /// <summary>
        /// Returns false and changes nothing while the puzzle cannot be played. The index is
        /// entered once the dial is back at its start, as a rotary phone counts on the return.
        /// </summary>
        public bool Process(PhoneDial dial)
        {
            if (!m_puzzleChecker.CanPlay())
            {
                return false;
            }

            m_isTurning = true;

            var plate = null != m_dialPlate ? m_dialPlate : dial.GetComponent<RectTransform>();
            var startRotation = plate.eulerAngles;
            var turnedRotation = new Vector3(startRotation.x, startRotation.y, startRotation.z + dial.m_rotationAngle);
            var index = dial.m_index;

            var sequence = DOTween.Sequence();
            sequence.Append(plate.DORotate(turnedRotation, m_turnDuration));
            sequence.Append(plate.DORotate(startRotation, m_turnDuration));
            sequence.OnComplete(() =>
            {
                m_isTurning = false;
                EnterIndex(index);
            });

            if (null != m_sfxDial)
            {
                m_sfxDial.Play();
            }

            return true;
        }

        private void EnterIndex(int index)
        {
            m_enteredNumber.Add(index);

            // A wrong or extra entry starts the number over.
            var last = m_enteredNumber.Count - 1;
            if (last >= m_number.Count || m_number[last] != index)
            {
                m_enteredNumber.Clear();
            }
        }
    }
}
