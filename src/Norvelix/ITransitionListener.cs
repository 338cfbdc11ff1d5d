/*
 * Told before and after a transition plays.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ITransitionListener
    {
        void OnWillPlay();
        void OnDidPlay();
    }
}
