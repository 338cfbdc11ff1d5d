using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// One frame of the clip: its sprite, how many seconds it stays, and an optional anchored
    /// position.
    /// </summary>
    [System.Serializable]
    public class MovieclipData
    {
        public Sprite m_sprite = null;
        public float m_duration = 0f;
        /// <summary>
        /// Vector2.zero means keep the current position, so a frame cannot move the image to
        /// exactly the origin.
        /// </summary>
        public Vector2 m_pos = new Vector2(0.0f, 0.0f);   /// for special cases of positions
    }

    /// <summary>
    /// A transition using sprite
    /// </summary>
    public class TransitionMovieclip : MonoBehaviour, ITransition
    {
        /// <summary>
        /// id of this transition
        /// </summary>
        public string m_transitionId;

        /// <summary>
        /// image to change sprite
        /// </summary>
        public Image m_image = null;

        /// <summary>
        /// flag for playing
        /// </summary>
        private bool m_isPlaying = false;

        /// <summary>
        /// counter to check timing
        /// </summary>
        private float m_counter = 0;

        /// <summary>
        /// which clip showing now
        /// </summary>
        int m_curClip = 0;

        /// <summary>
        /// how many more loops to play
        /// </summary>
        public int m_loopCount = 0;

        /// <summary>
        /// for all delay
        /// </summary>
        public float m_delay = 0.0f;

        /// <summary>
        /// list of definition of sprites
        /// </summary>
        public List<MovieclipData> m_clips = new List<MovieclipData>();

        //-----------------------------------------------
        // ITransition Interface Methods
        //-----------------------------------------------

        public string GetTransitionName()
        {
            return m_transitionId;
        }

        public void Play() 
        {
            m_curClip = 0;
            m_counter = 0;
            // Restarts from the first frame. m_loopCount and m_delay are not reset, so loops used
            // up by an earlier play stay used.
            SetSprite(0);
            m_isPlaying = true;
        }   

        public void Stop() 
        {
            m_isPlaying = false;
        }

        public bool IsPlaying()
        {
            return m_isPlaying;
        }
     
        /// <summary>
        /// Force to complete playing
        /// </summary>
        public void FastForward()
        {
            m_isPlaying = false;
            // Shows the last frame immediately without stepping through the others.
            SetSprite(m_clips.Count - 1);
        }
        
        /// <summary>
        /// change sprite of image
        /// </summary>
        void SetSprite(int idx)
        {
            // Indexes past the end are ignored, which lets Update step one beyond the last frame
            // to mark the end.
            if(idx >= m_clips.Count)
                return;

            m_image.sprite = m_clips[idx].m_sprite;
            if(m_clips[idx].m_pos != Vector2.zero)
            {
                m_image.rectTransform.anchoredPosition = m_clips[idx].m_pos;
            }
            // The image is resized to each sprite's native size.
            m_image.SetNativeSize();
            
        }

        //-----------------------------------------------
        // MonoBehaviour Methods
        //-----------------------------------------------

        private void Update()
        {

            // The delay counts down even while not playing and is spent only once.
            if(m_delay > 0.0f)
            {
                m_delay -= Time.deltaTime;
                return;
            }

            if (m_isPlaying)
            {
                // When m_curClip equals Count, every frame has been shown; the branches below then
                // loop or stop.
                if(m_clips.Count > m_curClip)
                {
                    m_counter += Time.deltaTime;
                    // The comparison is strict and the counter resets to 0, dropping any
                    // overshoot. For example, a 0.1 s frame at 60 fps lasts about 7 updates.
                    if(m_counter > m_clips[m_curClip].m_duration)
                    {
                        m_counter = 0; 
                        m_curClip++;
                        SetSprite(m_curClip);
                    }
                }
                else if(m_loopCount > 0) 
                {
                    // A loop restarts on the update after the last frame. m_loopCount 2 plays the
                    // clip three times in total.
                    m_loopCount--;
                    m_curClip = 0;
                    SetSprite(m_curClip);
                }
                else
                {
                    m_isPlaying = false;
                }
            }
        }


    }
}
