using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Named only by an interface nothing uses; the type alone, with no members.
    /// </summary>
    public class RotateOnSwipeUnit : MonoBehaviour
    {
    }
}
