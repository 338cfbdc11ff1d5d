/*
 * A tappable image that steps through a list of sprites with a fade, solved when it rests on
 * m_correctSpriteIdx. A tap goes to PuzzleTransitional.ProcessTap, which calls back
 * SetNextTransition or SetPreviousTransition. Each step is ignored while a fade is still playing;
 * otherwise it moves m_curSprite forward, optionally wrapping, or back and forth, and SetFadeImg
 * shows the new sprite. Setup must run before any tap or step, because it creates the image helper
 * that SetFadeImg uses.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class TransitionalImageUnit : MonoBehaviour, IPuzzleSolveCondition, ITransitionalUnit
    {
        public Image m_image;
        public List<TransitionalImgData> m_sprites;
        public FadeData m_fadeData;

        public int m_correctSpriteIdx;
        private TapController m_tapController;
        private ITransitionable m_transitionable;
        private PuzzleTransitional m_puzzleTransitional;
        private ImageUtil m_imageUtil;
        private int m_curSprite = 0;

        public bool m_isPingPong = false;
        public bool m_shouldRestart = false;
        public SfxComponent m_sfxComponent;
        private TransitionUtil m_transitionUtil = new TransitionUtil();

        private int m_pingPongDirection = 1;

        private void SetFadeImg()
        {
            m_image.sprite = m_sprites[m_curSprite].Sprt;
            m_image.SetNativeSize();
            // The image is made transparent before SetFade is applied.
            m_imageUtil.SetAlpha(0);

            // Vector2.zero marks a sprite without its own position, and such a sprite keeps the
            // current position. As a result, no sprite can be placed exactly at the origin.
            if(m_sprites[m_curSprite].Pos != Vector2.zero)
            {
                m_imageUtil.SetPos(m_sprites[m_curSprite].Pos);
            }

            m_transitionUtil.SetFade(m_image, m_fadeData);
        }

        private bool CanTransit()
        {
            return !m_transitionUtil.IsPlaying(m_image);
        }

        private void OnTap(UnityEngine.EventSystems.BaseEventData baseEvent)
        {
            // The sound plays whenever ProcessTap accepts the tap, even if the step was then
            // skipped because a fade was running or the selected inventory did not match.
            if (m_puzzleTransitional.ProcessTap(this) && null != m_sfxComponent)
            {
                m_sfxComponent.Play();
            }
        }

        public bool HasSolved()
        {
            // Requiring the fade to be finished keeps the puzzle from counting as solved
            // mid-transition.
            return !m_transitionUtil.IsPlaying(m_image) && m_curSprite == m_correctSpriteIdx;
        }

        public void SetSolved()
        {
            m_curSprite = m_correctSpriteIdx;
            // Jumps straight to the correct sprite without a fade and without applying its stored
            // position.
            m_image.sprite = m_sprites[m_curSprite].Sprt;
            m_image.SetNativeSize();
        }

        public void Setup(PuzzleTransitional puzzleTransitional, PuzzleEntity puzzleEntity)
        {
            m_tapController = new TapController(gameObject);
            m_tapController.AddTapEvent(OnTap);
            m_puzzleTransitional = puzzleTransitional;
            m_imageUtil = new ImageUtil(m_image);

            if(null != m_sfxComponent)
            {
                m_sfxComponent.Setup(puzzleEntity.GetGameStarter().GetGameEngine().GetSystem<AudioManager>());
            }
        }

        public void SetNextTransition()
        {
            if (CanTransit() == false) return;

            if (m_isPingPong == true)
            {
                SetPingPong();
                return;
            }

            // With three sprites and no restart, taps go 0, 1, 2 and then stay at 2, refading the
            // same sprite each time. With restart, the fourth tap goes back to 0.
            if (m_curSprite < m_sprites.Count - 1)
            {
                ++m_curSprite;
            }
            else if(m_shouldRestart == true)
            {
                m_curSprite = 0;
            }

            SetFadeImg();
        }

        public void SetPreviousTransition()
        {
            if (CanTransit() == false) return;

            // At index 0 nothing changes and no fade runs.
            if (m_curSprite > 0)
            {
                --m_curSprite;
                SetFadeImg();
            }
        }

        /// <summary>
        /// Bounces between the ends: with three sprites, taps go 0,1,2,1,0,1. A single sprite stays
        /// at index 0.
        /// </summary>
        private void SetPingPong()
        {
            if (m_pingPongDirection == 1)
            {
                if (m_curSprite < m_sprites.Count - 1)
                {
                    m_curSprite++;
                }
                else
                {
                    m_curSprite = Mathf.Max(0, m_curSprite - 1);
                    m_pingPongDirection = -1;
                }
            }
            else
            {
                if (m_curSprite > 0)
                {
                    m_curSprite--;
                }
                else
                {
                    m_curSprite = Mathf.Min(m_curSprite + 1, m_sprites.Count - 1);
                    m_pingPongDirection = 1;
                }
            }
            SetFadeImg();
        }
    }
}
