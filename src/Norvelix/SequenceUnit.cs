using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

namespace Norvelix
{
    /// <summary>
    /// A pressable unit of the sequence puzzle. A tap sends it to its processor; an accepted tap
    /// and the automator's demonstration both highlight it.
    /// </summary>
    public class SequenceUnit : MonoBehaviour, ISequencePuzzleUnit
    {
        private const float HIGHLIGHT_DURATION = 0.3f;

        public SfxComponent m_sfxHighlight;

        private ISequentialProcessor m_processor;
        private int m_index;
        private TapController m_tapController;

        /// <summary>
        /// The tap handler is attached here, so taps before Setup do nothing.
        /// </summary>
        public void Setup(SequentialProcessor processor, int index, PuzzleEntity puzzleEntity)
        {
            m_processor = processor;
            m_index = index;

            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);

            if (null != m_sfxHighlight)
            {
                m_sfxHighlight.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        #region ISequencePuzzleUnit implementation

        public int GetIndex()
        {
            return m_index;
        }

        #endregion

        /// <summary>
        /// Punches the unit's scale; a highlight still playing is completed first.
        /// </summary>
        public void Highlight()
        {
            var rt = GetComponent<RectTransform>();
            rt.DOComplete();
            rt.DOPunchScale(Vector3.one * 0.3f, HIGHLIGHT_DURATION, 5, 0.5f);

            if (null != m_sfxHighlight)
            {
                m_sfxHighlight.Play();
            }
        }

        private void OnTap(BaseEventData baseEvent)
        {
            if (m_processor.Process(this))
            {
                Highlight();
            }
        }
    }
}
