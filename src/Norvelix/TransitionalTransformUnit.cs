/*
 * A tappable image that plays a named transition on each accepted tap and counts as solved when
 * its rotation equals m_desiredRotation. Taps go to PuzzleTransitional.ProcessTap, which calls
 * SetNextTransition back either directly or through the inventory checker. Setup must run first,
 * because it fetches the ITransitionable and creates the ImageUtil that the checks use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    [RequireComponent(typeof(Image))]
    public class TransitionalTransformUnit : MonoBehaviour, IPuzzleSolveCondition, ITransitionalUnit
    {
        public Image m_image;
        public float m_desiredRotation;
        public string m_transitionId;

        private PuzzleTransitional m_puzzleTransitional;
        private TapController m_tapController;
        private ITransitionable m_transitionable;
        private ImageUtil m_imageUtil;

        public SfxComponent m_sfxComponent;

        public bool HasSolved()
        {
            // Mathf.Approximately allows only a tiny float difference, so the transition must end
            // almost exactly on the desired angle.
            return Mathf.Approximately(m_imageUtil.GetRotation(), m_desiredRotation);
        }

        public void SetSolved()
        {
            m_imageUtil.SetRotation(m_desiredRotation);
        }

        public void SetPreviousTransition()
        {
            //not used.
        }

        public void SetNextTransition()
        {
            // A tap during a running transition is ignored, and no sound plays for it.
            if (!m_transitionable.IsPlaying(m_transitionId))
            {
                m_transitionable.SetPlay(m_transitionId);
                if(null != m_sfxComponent)
                {
                    m_sfxComponent.Play();
                }
                
            }
        }

        public void Setup(PuzzleTransitional puzzleTransitional, PuzzleEntity puzzleEntity)
        {
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);
            m_puzzleTransitional = puzzleTransitional;
            m_imageUtil = new ImageUtil(m_image);
            m_transitionable = GetComponent<ITransitionable>();

            if(null != m_sfxComponent)
            {
                // The sound is optional and gets its AudioManager through the puzzle entity's game
                // engine.
                m_sfxComponent.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        private void OnTap(UnityEngine.EventSystems.BaseEventData baseEvent)
        {
            m_puzzleTransitional.ProcessTap(this);
        }
    }
}
