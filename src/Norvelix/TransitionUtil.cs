using DG.Tweening;


using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    /// <summary>
    /// Each component owns one instance. m_isMoving and m_sequence describe the latest SetMove made
    /// on it.
    /// </summary>
    public class TransitionUtil
    {
        /// <summary>
        /// flag to be keep playing transition
        /// </summary>
        private bool m_isMoving = false;

        /// <summary>
        /// sequence for animation
        /// </summary>
        private Sequence m_sequence = null;

        /// <summary>
        /// start color
        /// </summary>
        /// <param name="img">image to change color</param>
        /// <param name="colorData">color transition data</param>
        public void SetColor(Image img, ColorData colorData)
        {
            Color col = img.color;
            // To uses the given color as the target. By adds per channel, including alpha; for
            // example, (0.5,0.5,0.5,1) + (0.2,0,0,0) gives (0.7,0.5,0.5,1).
            col = colorData.m_tween.m_tweenType == TweenType.To ? colorData.m_color: col + colorData.m_color;
            img.DOColor(col, colorData.m_tween.m_duration)
            .SetDelay(colorData.m_tween.m_delay)
            .SetEase(colorData.m_tween.m_easeType)
            .SetLoops(colorData.m_tween.m_loop.m_loopCount, colorData.m_tween.m_loop.m_loopType);
        }

        /// <summary>
        /// Set rotation
        /// </summary>
        /// <param name="rectTransform">target rect</param>
        /// <param name="rotation">rotation data</param>
        public void SetRotation(RectTransform rectTrans, RotationData rotation)
        {
            // By is relative to the current z and floored to whole degrees. For example, z 30.7 +
            // 45 gives 75.
            float angle = rotation.m_tween.m_tweenType == TweenType.To ? rotation.m_rotation : Mathf.Floor(rectTrans.eulerAngles.z + rotation.m_rotation);
            angle = MathExtensions.ClampAngle(angle, 0f, 360f);
                        
            // DORotate's default mode takes the shortest path, so a target of 350 from 0 turns by
            // -10 degrees.
            rectTrans
            .DORotate(new Vector3(0.0f, 0.0f, angle), rotation.m_tween.m_duration)
            .SetDelay(rotation.m_tween.m_delay)
            .SetEase(rotation.m_tween.m_easeType)
            .SetLoops(rotation.m_tween.m_loop.m_loopCount, rotation.m_tween.m_loop.m_loopType);
        }

        /// <summary>
        /// Set movement. It moves RectTransform position
        /// </summary>
        /// <param name="rectTransform">target rect</param>
        /// <param name="movements">movement data</param>
        /// <param name="callback">callback after finishing movement</param>
        public void SetMove(RectTransform rectTransform, InterpolationData movements, TweenCallback callback = null)
        {
            // Set before the sequence is built, so IsPlaying is already true during the first
            // step's delay.
            m_isMoving = true;

            Vector2 pos = rectTransform.anchoredPosition;
            m_sequence = DOTween.Sequence();
            // Each step starts where the one before it ended.
            Vec2 from = new Vec2(pos.x,pos.y);
            // Steps are counted from m_points, so m_tweens needs at least as many entries.
            for(int i = 0; i < movements.m_points.Count;++i)
            {
                // A By point is an offset from the previous step's end, not from the start. For
                // example, start (0,0), By (10,0), By (10,0) ends at (20,0).
                Vec2 point = movements.m_tweens[i].m_tweenType == TweenType.To ? movements.m_points[i] : from + movements.m_points[i];                
                m_sequence.Append(    rectTransform
                .DOAnchorPos(new Vector2(point.m_x, point.m_y), movements.m_tweens[i].m_duration)
                .SetDelay(movements.m_tweens[i].m_delay)
                .SetEase(movements.m_tweens[i].m_easeType)
                .SetLoops(movements.m_tweens[i].m_loop.m_loopCount, movements.m_tweens[i].m_loop.m_loopType)
                );
                from = point;
            }

            if(null != callback)
            {
                // m_isMoving is cleared before the callback runs, so the callback sees the move as
                // finished.
                m_sequence.OnComplete(() => {
                    m_isMoving = false;
                    callback();
                });
            }
            else
            {
                m_sequence.OnComplete(() => {
                    m_isMoving = false;
                });
            }
        }

        /// <summary>
        /// Fade in or out for a canvas group
        /// </summary>
        /// <param name="canvasGroup">canvas group will be chaning alpha</param>
        /// <param name="fadeData">alpha data</param>
        public void SetFade(CanvasGroup canvasGroup, FadeData fadeData)
        {     
            // A target of 1 or more is a fade-in: input is enabled at once and alpha starts from
            // 0. Any lower target fades from 1 with input off at once; for example, 0.5 starts at
            // 1.
            canvasGroup.interactable = fadeData.m_alpha >= 1f;
            canvasGroup.blocksRaycasts = fadeData.m_alpha >= 1f;
            canvasGroup.alpha = fadeData.m_alpha >= 1f ? 0f : 1f;
            canvasGroup
            .DOFade(fadeData.m_alpha, fadeData.m_tween.m_duration)
            .SetDelay(fadeData.m_tween.m_delay)
            .SetEase(fadeData.m_tween.m_easeType)
            .SetLoops(fadeData.m_tween.m_loop.m_loopCount, fadeData.m_tween.m_loop.m_loopType);
        }

        /// <summary>
        /// Fade in or out for an image
        /// </summary>
        /// <param name="img">image fading</param>
        /// <param name="fadeData">alpha data</param>
        public void SetFade(Image img, FadeData fadeData)
        {            
            // By adds to the current alpha. For example, 0.3 + 0.5 gives a target of 0.8.
            float alpha = fadeData.m_tween.m_tweenType == TweenType.To ? fadeData.m_alpha : img.color.a + fadeData.m_alpha;
            img
            .DOFade(alpha, fadeData.m_tween.m_duration)
            .SetDelay(fadeData.m_tween.m_delay)
            .SetEase(fadeData.m_tween.m_easeType)
            .SetLoops(fadeData.m_tween.m_loop.m_loopCount, fadeData.m_tween.m_loop.m_loopType);
        }

        /// <summary>
        /// Scales rect transformation object
        /// </summary>
        /// <param name="rectTransform">object scaling</param>
        /// <param name="scaleData">scaling condition</param>
        public void SetScale(RectTransform rectTransform, ScaleData scaleData)
        {
            Vector2 scale = new Vector2(scaleData.m_scale.m_x, scaleData.m_scale.m_y);
            if(scaleData.m_tween.m_tweenType == TweenType.By)
            {
                // By adds the current local scale. For example, a current x of 1 plus 0.5 gives
                // 1.5.
                scale += new Vector2(rectTransform.localScale.x , rectTransform.localScale.y);
            }

            rectTransform.
            DOScale(scale, scaleData.m_tween.m_duration)
            .SetDelay(scaleData.m_tween.m_delay)
            .SetEase(scaleData.m_tween.m_easeType)
            .SetLoops(scaleData.m_tween.m_loop.m_loopCount, scaleData.m_tween.m_loop.m_loopType);
        }

        /// <summary>
        /// SetTransition all kind of momvement of UI
        /// </summary>
        /// <param name="img">image to be transited</param>
        /// <param name="transitionData">data of transition</param>
        public void SetTransition(Image img, TransitionData transitionData)
        {

            // Each enabled part starts its own tween now, so they run together, not in sequence.
            if(transitionData.m_hasMovement)
                SetMove(img.rectTransform, transitionData.m_movement);

            if(transitionData.m_hasFade)
                SetFade(img, transitionData.m_fade);
            
            if(transitionData.m_hasScale)
                SetScale(img.rectTransform, transitionData.m_scale);

            if(transitionData.m_hasRotation)
                SetRotation(img.rectTransform, transitionData.m_rotation);
            
            if(transitionData.m_hasColor)
                SetColor(img, transitionData.m_color);
        }

        /// <summary>
        /// check if playing
        /// </summary>
        /// <param name="img">image wanted to check</param>
        /// <returns>true if playing, false if not</returns>
        public bool IsPlaying(Image img)
        {
            // m_isMoving also counts a SetMove sequence started by this instance.
            return img.IsTweening() ||  img.rectTransform.IsTweening() || m_isMoving;
        }
            
        /// <summary>
        /// check if playing
        /// </summary>
        /// <param name="rectTransform">rect transform wanted to check</param>
        /// <returns>true if playing, false if not</returns>
        public bool IsPlaying(RectTransform rectTransform)
        {
            return rectTransform.IsTweening() || m_isMoving;
        }

        /// <summary>
        /// Force to complete playing
        /// </summary>
        /// <param name="img">image playing</param>
        public void SetComplete(Image img)
        {
            img.DOComplete();
            // Fade and color tween the image while move, scale and rotation tween its
            // RectTransform, so both targets are completed.
            img.rectTransform.DOComplete();
        }   
        
        /// <summary>
        /// Force to complete playing
        /// </summary>
        /// <param name="rT">rect transform playing</param>
        public void SetComplete(RectTransform rT)
        {
            rT.DOComplete();
        }   

        /// <summary>
        /// Force to stop playing
        /// </summary>
        /// <param name="img">image to stop</param>
        public void Stop(Image img)
        {
            img.DOKill();
            // DOKill leaves the values where the tweens stopped.
            img.rectTransform.DOKill();
        }      

        /// <summary>
        /// Force to stop playing
        /// </summary>
        /// <param name="rT">rect transform to stop</param>
        public void Stop(RectTransform rT)
        {
            rT.DOKill();
            m_sequence.Kill(true); 
        }      
               
    }
}
