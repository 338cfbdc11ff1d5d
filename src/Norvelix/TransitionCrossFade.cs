using DG.Tweening;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// Cross-fades between two stacked images. Each Play advances one sprite in list order and
    /// wraps back to the first.
    /// </summary>
    public class TransitionCrossFade : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id for this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// Transitional Image Object.
        /// There should be 2 imgs inside this.
        /// </summary>
        public List<Image> m_images;

        /// <summary>
        /// Sprites that will be used toggle in cross fade
        /// The order will not be random
        /// </summary>
        public List<Sprite> m_sprites;

        /// <summary>
        /// Fade data used start cross fade
        /// </summary>
        public FadeData m_fadeIn;

        /// <summary>
        /// Fade data used finish cross fade
        /// </summary>
        public FadeData m_fadeOut;

        /// <summary>
        /// current sprite shown by cross fade
        /// </summary>
        private int m_curSprite = 0;

        /// <summary>
        /// Uility class affecting transition
        /// </summary>
        private TransitionUtil m_transitionUtil = new TransitionUtil();

        private void SetCrossFadeImg(Image img)
        {
            // Any visible alpha marks this image as the one leaving, so it gets the fade-out data.
            // A fully transparent image gets the fade-in data.
            m_transitionUtil.SetFade(img, img.color.a > 0f ? m_fadeOut : m_fadeIn);
        }

        public string GetTransitionName()
        {
            return m_transitionId;
        }

        public void Play() 
        {   
            // The image that is showing keeps its sprite and fades out; the other takes the next
            // sprite and fades in.
            int idx = m_curSprite + 1;
            // For example, with 3 sprites and m_curSprite 2, the next index is 0. The first Play
            // shows sprite 1, because m_curSprite starts at 0.
            if(idx >= m_sprites.Count) idx = 0;
            // Alpha is read here before any fade starts. If image 0 is visible, image 1 takes the
            // new sprite; otherwise image 0 does.
            Image next = m_images[0].color.a > 0f ? m_images[1] : m_images[0];
            next.sprite = m_sprites[idx];
            SetCrossFadeImg(m_images[0]);
            SetCrossFadeImg(m_images[1]);

            m_curSprite = idx;
        }   

        public void Stop() 
        {
            m_images[0].DOKill();
            m_images[1].DOKill();
        }

        public bool IsPlaying()
        {
            return m_images[0].IsTweening() || m_images[1].IsTweening();
        }
     
        /// <summary>
        /// Force to complete playing
        /// </summary>
        public void FastForward()
        {
            m_images[0].DOComplete();
            m_images[1].DOComplete();            
        }
    }
}
