/*
 * Receives a view's will and did notifications for appearing and disappearing.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IViewListener
    {
        void OnDidAppear();
        void OnWillAppear();
        void OnDidDisappear();
        void OnWillDisappear();
    }
}
