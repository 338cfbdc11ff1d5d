/*
 * IStoreCallback with separate handlers for post-purchase success and failure events.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IPostPurchaseCallback : IStoreCallback
    {
        void OnPostPurchaseSuccess(PePostPurchaseSuccess pe);
        void OnPostPurchaseFailure(PePostPurchaseFailure pe);
    }
}
