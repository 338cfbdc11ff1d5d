/*
 * Outcome of a purchase attempt: purchasing, ID not found, or not initialized.
 */
using UnityEngine;

namespace Norvelix
{
    public enum PurchasingStatus
    {
        PURCHASING,
        NOT_FOUND_ID,
        NOT_INITIALIZED
    }
}
