/*
 * Observer that receives messages of type T through ReceiveMessage.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IGenericObserver<T>
    {
        void ReceiveMessage(T ev);
    }
}
