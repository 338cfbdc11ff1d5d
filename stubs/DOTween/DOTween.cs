// Plain stand-in for the DOTween tween library: the static entry point, the enums and the callback
// type the project names. Tweens live in a list in creation order; EngineHost advances them once a
// frame with Step and drops them all with Clear.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Unset means the library default (OutQuad). Curves beyond these are not provided.</summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InExpo,
        OutExpo,
        InOutExpo,
        InBack,
        OutBack,
        InOutBack
    }

    /// <summary>Restart replays from the start, Yoyo plays back and forth, Incremental keeps adding the change.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public static class DOTween
    {
        /// <summary>Live top-level tweens, in creation order (tweens inside a sequence are not listed).</summary>
        private static readonly List<Tween> s_tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills every tween on target (completing it first if asked); returns how many.</summary>
        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in s_tweens.ToArray())
            {
                if (!tween.m_active)
                {
                    continue;
                }
                if (ReferenceEquals(tween.m_target, target))
                {
                    tween.Stop(complete);
                    count++;
                }
                else if (tween is Sequence sequence)
                {
                    count += sequence.KillChildren(target, complete);
                }
            }
            return count;
        }

        /// <summary>Completes every tween on target; a sequence holding one is completed whole.</summary>
        internal static int CompleteTarget(object target)
        {
            int count = 0;
            foreach (Tween tween in s_tweens.ToArray())
            {
                if (tween.m_active && (ReferenceEquals(tween.m_target, target) ||
                    (tween is Sequence sequence && sequence.HasLiveChild(target))))
                {
                    tween.Stop(true);
                    count++;
                }
            }
            return count;
        }

        internal static bool IsTweening(object target)
        {
            foreach (Tween tween in s_tweens)
            {
                if (tween.m_active && (ReferenceEquals(tween.m_target, target) ||
                    (tween is Sequence sequence && sequence.HasLiveChild(target))))
                {
                    return true;
                }
            }
            return false;
        }

        internal static void Add(Tween tween)
        {
            s_tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            s_tweens.Remove(tween);
        }

        /// <summary>
        /// Advances every live tween by deltaTime, oldest first, so completion callbacks of one
        /// frame run in creation order. Tweens made during the step start with the next one.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in s_tweens.ToArray())
            {
                if (tween.m_active)
                {
                    tween.Advance(deltaTime);
                }
            }
        }

        /// <summary>Drops every tween without applying or calling anything.</summary>
        internal static void Clear()
        {
            foreach (Tween tween in s_tweens)
            {
                tween.m_active = false;
            }
            s_tweens.Clear();
        }
    }

    internal static class EaseCurve
    {
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InOutSine: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - MathF.Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * MathF.Pow(1f - t, 3f);
                case Ease.InExpo: return MathF.Pow(2f, 10f * (t - 1f));
                case Ease.OutExpo: return 1f - MathF.Pow(2f, -10f * t);
                case Ease.InOutExpo: return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : 1f - MathF.Pow(2f, 10f - 20f * t) / 2f;
                case Ease.InBack: return t * t * ((back + 1f) * t - back);
                case Ease.OutBack: { float u = t - 1f; return 1f + u * u * ((back + 1f) * u + back); }
                case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, 2f * t) / 2f : 0.5f + Evaluate(Ease.OutBack, 2f * t - 1f) / 2f;
                default: return t;
            }
        }
    }
}
