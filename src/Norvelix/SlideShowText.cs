/*
 * Shows localized captions for each slide. On every slide change all texts are cleared, then the
 * captions listed for that slide fade in after their own delays. When the show ends, all texts are
 * cleared. Setup must supply localization and settings before the first slide notification.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Norvelix
{
    public class SlideShowText : MonoBehaviour, ISlideShowListener
    {
        #region Members
        private LocalizationManager m_locManager;
        private BlythePersisters m_persisters;

        public List<Text> m_texts = new List<Text>();
        public List<TxtPerSlides> m_textsPerSlides = new List<TxtPerSlides>();
        #endregion

        #region Callbacks
        /// <summary>
        /// Alpha is reset to 0 before the fade to 1 starts after delay. The text is assigned at
        /// once but stays invisible until the fade. The reset kills a fade still waiting, so no caption
        /// fades in on a later slide.
        /// </summary>
        private void FadeInText(int idx, float duration, float delay, string txt)
        {
            ResetText(idx);
            m_texts[idx].DOFade(1.0f, duration).SetDelay(delay);
            m_texts[idx].text = txt;
        }

        /// <summary>
        /// DOKill stops every tween on that Text, including a delayed fade that has not started,
        /// before alpha is forced to 0.
        /// </summary>
        private void ResetText(int idx)
        {
            m_texts[idx].DOKill();
            Color col = m_texts[idx].color;
            col.a = 0.0f;
            m_texts[idx].color = col;
        }

        private void ResetTexts()
        {
            for (int i = 0; i < m_texts.Count; i++)
            {
                ResetText(i);
            }
        }
        #endregion

        #region ISlideShowListener
        public void OnNextSlideShow(int curSlide)
        {
            ResetTexts();
            // Slides beyond the list reuse the last entry. For example, with 2 entries, slide 5
            // uses entry 1.
            int safeSlide = Mathf.Clamp(curSlide, 0, m_textsPerSlides.Count - 1);
            for(int i = 0; i < m_textsPerSlides[safeSlide].m_txtIds.Count; i++)
            {
                string txt = m_locManager.GetLocalizedText(m_persisters.GetSettingsData().Lang, m_textsPerSlides[safeSlide].m_txtIds[i].m_txtId);
                // A missing text leaves its Text blank. A translation that is literally "??" is
                // skipped as well.
                if(txt != LocalizationManager.DEFAULT_LOC_TEXT)
                {
                    // When there are more ids than Texts, the extra ids go to the last Text, and
                    // each one resets and overwrites it. With 4 ids and 2 Texts, ids 1 to 3 all
                    // use Text 1 and the last one wins.
                    int safeIdx = Mathf.Clamp(i, 0, m_texts.Count - 1);
                    FadeInText(safeIdx, m_textsPerSlides[safeSlide].m_txtIds[i].m_duration, m_textsPerSlides[safeSlide].m_txtIds[i].m_delay, txt);
                }
            }
        }

        public void OnDoneSlideShow()
        {
            ResetTexts();
        }
        #endregion

        #region Setup
        public void Setup(LocalizationManager locManager, BlythePersisters persisters)
        {
            m_locManager = locManager;
            m_persisters = persisters;
        }
        #endregion
    }
}
