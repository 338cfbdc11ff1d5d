using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Questions about what an Animator is playing on its base layer.
    /// </summary>
    public static class AnimatorExtensions
    {
        /// <summary>
        /// True unless the state named animId is playing and has not reached its end, so it is
        /// also true once another state has taken over or before the state was ever started.
        /// </summary>
        public static bool HasFinishedPlayingAnim(this Animator animator, string animId)
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            return !stateInfo.IsName(animId) || stateInfo.normalizedTime >= 1f;
        }
    }
}
