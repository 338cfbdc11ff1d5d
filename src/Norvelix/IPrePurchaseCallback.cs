/*
 * IStoreCallback with separate handlers for pre-purchase pass and fail events.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPrePurchaseCallback : IStoreCallback
    {
        void OnPrePurchasePass(PePrePurchasePass pe);
        void OnPrePurchaseFail(PePrePurchaseFail pe);
    }
}
