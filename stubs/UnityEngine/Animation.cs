// Plain stand-in for the Unity engine: Animator. There are no animation clips or controllers:
// a trigger switches at once to the state of the same name, which then plays for stateLength
// seconds, advanced by the Animator's Update while it is active and enabled.
using System;

namespace UnityEngine
{
    /// <summary>What the Animator is playing on a layer, as read at one moment.</summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_name;
        private readonly float m_normalizedTime;
        private readonly float m_length;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_name = name;
            m_normalizedTime = normalizedTime;
            m_length = length;
        }

        /// <summary>True for the state's name, or its full path "Base Layer.name".</summary>
        public bool IsName(string name)
        {
            if (null == m_name || null == name)
            {
                return false;
            }
            return name == m_name || name == Animator.BaseLayerName + "." + m_name;
        }

        /// <summary>Played time over the state's length: 0 at its start, 1 at its end (and past it
        /// as time goes on; the stand-in's states do not loop).</summary>
        public float normalizedTime { get { return m_normalizedTime; } }

        /// <summary>The state's length in seconds.</summary>
        public float length { get { return m_length; } }
    }

    /// <summary>
    /// Plays states. Before any trigger it is in an unnamed entry state that counts as finished
    /// (normalizedTime 1). SetTrigger(name) starts state name from normalizedTime 0 at once.
    /// </summary>
    public class Animator : Behaviour
    {
        internal const string BaseLayerName = "Base Layer";

        /// <summary>Stand-in setting: how long every state plays, in seconds.</summary>
        [SerializeField] private float m_stateLength = 1f;

        private string m_stateName = "";
        private float m_stateTime;
        private bool m_stateStarted;

        /// <summary>Stand-in setting: how long every state plays, in seconds (above 0).</summary>
        public float stateLength
        {
            get { return m_stateLength; }
            set { m_stateLength = Math.Max(1e-4f, value); }
        }

        /// <summary>Switches to the state of that name at once, from its start.</summary>
        public void SetTrigger(string name)
        {
            m_stateName = name ?? "";
            m_stateTime = 0f;
            m_stateStarted = true;
        }

        /// <summary>Only layer 0 exists.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (0 != layerIndex)
            {
                throw new ArgumentOutOfRangeException(nameof(layerIndex), "The stand-in Animator has only layer 0.");
            }
            float length = Math.Max(1e-4f, m_stateLength);
            float normalized = m_stateStarted ? m_stateTime / length : 1f;
            return new AnimatorStateInfo(m_stateName, normalized, length);
        }

        private void Update()
        {
            if (m_stateStarted)
            {
                m_stateTime += Time.deltaTime;
            }
        }
    }
}
