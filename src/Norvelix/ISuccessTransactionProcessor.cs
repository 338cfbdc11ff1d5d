/*
 * Handles a successful transaction for the given product ID.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISuccessTransactionProcessor
    {
        void Process(string productId);
    }
}
