/*
 * Callback told when a bead of type T is added, along with its BeadMovement.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IBeadContainerListener<T>
    {
        void OnAdd(T bead, BeadMovement movement);
    }
}
