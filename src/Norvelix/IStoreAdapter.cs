/*
 * Starts a purchase by product ID and restores earlier purchases.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IStoreAdapter
    {
        void MakePurchase(string productId);
        void RestorePurchases();
    }
}
