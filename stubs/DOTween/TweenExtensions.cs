// Plain stand-in for the DOTween tween library: the chained settings (SetDelay, SetEase, SetLoops,
// OnComplete), Kill/Complete on a tween, and the shortcut methods on engine objects the project calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            if (null != tween)
            {
                tween.m_delay = Mathf.Max(0f, delay);
            }
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            if (null != tween)
            {
                tween.m_ease = ease;
            }
            return tween;
        }

        /// <summary>loops: how many times it plays (-1 endless, 0 or 1 once).</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (null != tween)
            {
                tween.m_loops = loops;
                tween.m_loopType = loopType;
            }
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            if (null != tween)
            {
                tween.m_onComplete = action;
            }
            return tween;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Ends the tween (none or already ended: nothing); complete jumps to its end and calls OnComplete.</summary>
        public static void Kill(this Tween tween, bool complete = false)
        {
            if (null != tween)
            {
                tween.Stop(complete);
            }
        }

        public static void Complete(this Tween tween)
        {
            if (null != tween)
            {
                tween.Stop(true);
            }
        }
    }

    /// <summary>Tweens started from engine objects; each moves from the current value when its delay ends.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target,
                () => new[] { target.anchoredPosition.x, target.anchoredPosition.y },
                v => target.anchoredPosition = new Vector2(v[0], v[1]),
                new[] { endValue.x, endValue.y }, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target,
                () => new[] { target.color.a },
                v => { Color c = target.color; c.a = v[0]; target.color = c; },
                new[] { endValue }, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target,
                () => new[] { target.alpha },
                v => target.alpha = v[0],
                new[] { endValue }, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target,
                () => ToArray(target.color),
                v => target.color = new Color(v[0], v[1], v[2], v[3]),
                ToArray(endValue), duration);
        }

        /// <summary>Turns eulerAngles the short way to endValue.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target,
                () => ToArray(target.eulerAngles),
                v => target.eulerAngles = new Vector3(Wrap(v[0]), Wrap(v[1]), Wrap(v[2])),
                ToArray(endValue), duration, true);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target,
                () => ToArray(target.localScale),
                v => target.localScale = new Vector3(v[0], v[1], v[2]),
                ToArray(endValue), duration);
        }

        /// <summary>Swings localScale by punch, vibrato half-swings shrinking to the start value.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new Tweener(target,
                () => ToArray(target.localScale),
                v => target.localScale = new Vector3(v[0], v[1], v[2]),
                ToArray(punch), duration, vibrato, elasticity);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new Tweener(target,
                () => ToArray(target.eulerAngles),
                v => target.eulerAngles = new Vector3(Wrap(v[0]), Wrap(v[1]), Wrap(v[2])),
                ToArray(punch), duration, vibrato, elasticity);
        }

        /// <summary>Kills the tweens on target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>Brings the tweens on target to their end (a sequence holding one, whole); returns how many.</summary>
        public static int DOComplete(this Component target)
        {
            return DOTween.CompleteTarget(target);
        }

        /// <summary>True while a tween on target is alive (waiting for its delay included).</summary>
        public static bool IsTweening(this Component target)
        {
            return DOTween.IsTweening(target);
        }

        private static float[] ToArray(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }

        private static float[] ToArray(Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }
    }
}
