/*
 * IStoreCallback with a single handler that receives a PePurchasing event.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPurchasingCallback : IStoreCallback
    {
        void OnPurchasing(PePurchasing pe);
    }

}
