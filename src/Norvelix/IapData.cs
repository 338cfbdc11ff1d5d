using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Which version of the game the player owns, saved by BlythePersisters. A new one is the free
    /// version until SetPaidIapVersion.
    /// </summary>
    [System.Serializable]
    public class IapData
    {
        public const string IAP_FREE_VERSION = "free";
        public const string IAP_PAID_VERSION = "paid";

        [SerializeField]
        private string m_iapVersion = IAP_FREE_VERSION;

        public string GetIapVersion()
        {
            return m_iapVersion;
        }

        /// <summary>
        /// Marks the full game as bought; only saving the data keeps it for the next start.
        /// </summary>
        public void SetPaidIapVersion()
        {
            m_iapVersion = IAP_PAID_VERSION;
        }
    }
}
