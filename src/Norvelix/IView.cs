/*
 * View with will and did hooks for appearing and disappearing, plus a showing flag that IsShowing
 * reads and SetShow sets.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IView
    {
        void OnDidAppear();
        void OnWillAppear();
        void OnDidDisappear();
        void OnWillDisappear();
        bool IsShowing();
        void SetShow(bool flag);
    }
}
