// Plain stand-in for the DOTween tween library: the tween itself (a value moved from a start to an
// end over time, with delay, ease and loops) and the sequence playing appended tweens one by one.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object m_target;
        internal bool m_active = true;
        internal Sequence m_owner;
        internal float m_delay;
        internal float m_duration;
        internal int m_loops = 1;
        internal LoopType m_loopType = LoopType.Restart;
        internal Ease m_ease = Ease.Unset;
        internal TweenCallback m_onComplete;
        private float m_elapsed;

        /// <summary>Slack for summed frame times (60 frames of 1/60 s fall a hair short of 1 s).</summary>
        internal const float Epsilon = 1e-4f;

        protected Tween()
        {
            DOTween.Add(this);
        }

        /// <summary>Plays of the tween: -1 is endless, 0 and 1 both play once.</summary>
        internal int LoopCount
        {
            get { return m_loops < 0 ? -1 : Math.Max(1, m_loops); }
        }

        /// <summary>Time from creation to the end, delay included (an endless tween counts one play).</summary>
        internal float FullLength
        {
            get { return m_delay + m_duration * Math.Max(1, LoopCount); }
        }

        /// <summary>A target the engine destroyed ends its tweens quietly.</summary>
        internal bool TargetGone()
        {
            return m_target is UnityEngine.Object engineObject && engineObject == null;
        }

        internal void Advance(float deltaTime)
        {
            if (TargetGone())
            {
                Stop(false);
                return;
            }
            m_elapsed += deltaTime;
            if (Goto(m_elapsed))
            {
                Finish();
            }
        }

        /// <summary>Shows the state at time (from creation, delay included); true once the last play ended.</summary>
        internal abstract bool Goto(float time);

        /// <summary>Jumps to the end of the last play (of the first one when endless).</summary>
        internal abstract void GotoEnd();

        internal void Finish()
        {
            m_active = false;
            DOTween.Remove(this);
            if (null != m_onComplete)
            {
                m_onComplete();
            }
        }

        /// <summary>Ends the tween; with complete it first jumps to its end and calls OnComplete.</summary>
        internal void Stop(bool complete)
        {
            if (!m_active)
            {
                return;
            }
            if (complete)
            {
                GotoEnd();
                Finish();
            }
            else
            {
                m_active = false;
                DOTween.Remove(this);
            }
        }
    }

    /// <summary>
    /// Moves a value of 1 to 4 floats (float, Vector2/3, Color) from what the target holds when
    /// the delay is over to the end value; a punch adds a shrinking swing and comes back to start.
    /// </summary>
    public sealed class Tweener : Tween
    {
        private readonly Func<float[]> m_getter;
        private readonly Action<float[]> m_setter;
        private readonly float[] m_end;
        private readonly float[] m_punch;
        private readonly int m_vibrato;
        private readonly float m_elasticity;
        private readonly bool m_angles;
        private float[] m_start;
        private float[] m_change;

        internal Tweener(object target, Func<float[]> getter, Action<float[]> setter, float[] end, float duration, bool angles = false)
        {
            m_target = target;
            m_getter = getter;
            m_setter = setter;
            m_end = end;
            m_duration = duration;
            m_angles = angles;
        }

        internal Tweener(object target, Func<float[]> getter, Action<float[]> setter, float[] punch, float duration, int vibrato, float elasticity)
            : this(target, getter, setter, null, duration)
        {
            m_punch = punch;
            m_vibrato = Math.Max(1, vibrato);
            m_elasticity = Math.Clamp(elasticity, 0f, 1f);
        }

        private void Begin()
        {
            m_start = m_getter();
            m_change = new float[m_start.Length];
            for (int i = 0; null != m_end && i < m_start.Length; ++i)
            {
                float change = m_end[i] - m_start[i];
                if (m_angles)
                {
                    // the short way round
                    change = change - 360f * MathF.Floor((change + 180f) / 360f);
                }
                m_change[i] = change;
            }
        }

        private void Apply(int loop, float fraction)
        {
            bool backwards = m_loopType == LoopType.Yoyo && loop % 2 == 1;
            float k = backwards ? 1f - EaseCurve.Evaluate(m_ease, fraction) : EaseCurve.Evaluate(m_ease, fraction);
            float steps = m_loopType == LoopType.Incremental ? loop + k : k;
            float swing = 0f;
            if (null != m_punch)
            {
                swing = (1f - k) * MathF.Sin(k * MathF.PI * m_vibrato);
                swing *= swing < 0f ? m_elasticity : 1f;
            }
            float[] value = new float[m_start.Length];
            for (int i = 0; i < value.Length; ++i)
            {
                value[i] = m_start[i] + m_change[i] * steps + (null != m_punch ? m_punch[i] * swing : 0f);
            }
            m_setter(value);
        }

        internal override bool Goto(float time)
        {
            if (time + Epsilon < m_delay)
            {
                return false;
            }
            if (null == m_start)
            {
                Begin();
            }
            int loops = LoopCount;
            float played = MathF.Max(0f, time - m_delay);
            int loop = m_duration > 0f ? (int)MathF.Floor((played + Epsilon) / m_duration) : int.MaxValue;
            if ((loops > 0 && loop >= loops) || m_duration <= 0f)
            {
                Apply(Math.Max(1, loops) - 1, 1f);
                return true;
            }
            Apply(loop, MathF.Max(0f, played - loop * m_duration) / m_duration);
            return false;
        }

        internal override void GotoEnd()
        {
            if (null == m_start)
            {
                Begin();
            }
            Apply(Math.Max(1, LoopCount) - 1, 1f);
        }
    }

    /// <summary>
    /// Plays appended tweens one after another (each for its delay and all its plays). Loops and
    /// ease are not applied to a sequence as a whole; the project never sets them on one.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_children = new List<Tween>();
        private readonly List<float> m_starts = new List<float>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween tween)
        {
            if (null == tween || !tween.m_active || null != tween.m_owner || ReferenceEquals(tween, this))
            {
                return this;
            }
            DOTween.Remove(tween);
            tween.m_owner = this;
            if (tween.m_loops < 0)
            {
                tween.m_loops = 1;
            }
            m_starts.Add(m_duration);
            m_children.Add(tween);
            m_duration += tween.FullLength;
            return this;
        }

        internal bool HasLiveChild(object target)
        {
            foreach (Tween child in m_children)
            {
                if (child.m_active && ReferenceEquals(child.m_target, target))
                {
                    return true;
                }
            }
            return false;
        }

        internal int KillChildren(object target, bool complete)
        {
            int count = 0;
            foreach (Tween child in m_children)
            {
                if (child.m_active && ReferenceEquals(child.m_target, target))
                {
                    child.Stop(complete);
                    count++;
                }
            }
            return count;
        }

        internal override bool Goto(float time)
        {
            if (time + Epsilon < m_delay)
            {
                return false;
            }
            float played = MathF.Max(0f, time - m_delay);
            for (int i = 0; i < m_children.Count; ++i)
            {
                Tween child = m_children[i];
                if (!m_active || !child.m_active || played + Epsilon < m_starts[i])
                {
                    continue;
                }
                if (child.TargetGone())
                {
                    child.Stop(false);
                }
                else if (child.Goto(MathF.Max(0f, played - m_starts[i])))
                {
                    child.Finish();
                }
            }
            if (m_active && played + Epsilon >= m_duration)
            {
                GotoEnd();
                return true;
            }
            return false;
        }

        internal override void GotoEnd()
        {
            foreach (Tween child in m_children)
            {
                if (child.m_active && !child.TargetGone())
                {
                    child.GotoEnd();
                    child.Finish();
                }
            }
        }
    }
}
