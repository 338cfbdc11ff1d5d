/*
 * Fades a single line of text in, holds it and fades it out on a CanvasGroup with DOTween. It
 * remembers the text on display, so the same message is not restarted while it is still visible.
 */
using Norvelix.ColorExtensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class StoryTextView : MonoBehaviour
    {
        private const float SHOW_DURATION = 2.5f;
        private const float FADE_DURATION = 0.5f;
        public Text m_text;
        public CanvasGroup m_canvasGroup;
        private string m_curText;
        private Color DEFAULT_COLOR = new Color(.8f, .4f, 0);

        public void Reset()
        {
            m_curText = string.Empty;
        }

        public void SetVisible(bool isVisible)
        {
            // Kill with complete set to false stops any running or chained fade without jumping to
            // its end or running its callbacks.
            DOTween.Kill(m_canvasGroup, false);
            Reset();
            m_canvasGroup.alpha = isVisible ? 1.0f : 0.0f;
        }

        public void ShowText(string txt, Color? col = null)
        {
            //repetitive
            if (string.IsNullOrEmpty(txt) || m_curText == txt) return;

            DOTween.Kill(m_canvasGroup, false);

            m_curText = txt;
            m_text.text = txt;
            // Callers that pass no colour get DEFAULT_COLOR.
            m_text.color = col.HasValue ? col.Value : DEFAULT_COLOR;
            m_canvasGroup.alpha = 0.0f;

            // Timing: the fade in takes 0.5 s, the text holds for 2.5 s and the fade out takes 0.5
            // s, about 3.5 s in all. Only then is the current text cleared, so the same text can
            // be shown again.
            m_canvasGroup.DOFade(1.0f, FADE_DURATION).OnComplete(() =>
            {
                m_canvasGroup.DOFade(0.0f, FADE_DURATION).SetDelay(SHOW_DURATION).OnComplete(() =>
                {
                    Reset();
                });
            });
        }
    }
}
