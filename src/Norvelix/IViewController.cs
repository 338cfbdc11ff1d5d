/*
 * Runs a view's will and did steps for appearing and disappearing through Process calls.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IViewController
    {
        void ProcessDidAppear();
        void ProcessWillAppear();
        void ProcessDidDisappear();
        void ProcessWillDisappear();
    }

}
