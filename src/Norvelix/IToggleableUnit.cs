/*
 * Unit whose toggle is set by SetToggle and read by ToggleFlag.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IToggleableUnit
    {
        void SetToggle();
        bool ToggleFlag();
    }
}
