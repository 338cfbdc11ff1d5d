/*
 * Stages and outcomes of restoring purchases, including an unsupported-platform case.
 */
using UnityEngine;

namespace Norvelix
{
    public enum RestorePurchaseStatus
    {
        START,
        FAILED,
        CONTINUE,
        SUCCESS,
        UNSUPPORTED_PLATFORM  
    } 
}
