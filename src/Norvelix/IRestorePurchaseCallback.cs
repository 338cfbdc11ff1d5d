/*
 * IStoreCallback with a single handler that receives a PeRestore event.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IRestorePurchaseCallback : IStoreCallback
    {
        void OnRestorePurchase(PeRestore pe);
    }

}
