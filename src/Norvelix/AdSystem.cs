using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Norvelix
{
    /// <summary>
    /// Loads and shows interstitial ads, only while BlytheSettings.IS_ADS_ON.
    /// </summary>
    public class AdSystem : MonoBehaviour, ISystem
    {
        #region Members
        public string m_interstitialAdUnitId;
        private InterstitialAd m_interstitial;
        #endregion

        #region ISystem
        public void InitSystem(GameEngine gameEngine)
        {
        }

        public void StartSystem()
        {
        }

        public void OnChangeScene(int index)
        {
        }
        #endregion

        #region Access
        /// <summary>
        /// Drops the previous ad, shown or not, and loads a new one, itself reloaded once closed.
        /// </summary>
        public void ReloadInterstitialAds()
        {
            if (!BlytheSettings.Instance.IS_ADS_ON)
            {
                return;
            }

            if (null != m_interstitial)
            {
                m_interstitial.Destroy();
            }
            m_interstitial = new InterstitialAd(m_interstitialAdUnitId);
            m_interstitial.OnAdClosed += HandleAdClosed;
            m_interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        /// <summary>
        /// Shows the loaded ad; nothing when none is loaded.
        /// </summary>
        public void ShowInterstitialAds()
        {
            if (!BlytheSettings.Instance.IS_ADS_ON)
            {
                return;
            }

            if (null != m_interstitial && m_interstitial.IsLoaded())
            {
                m_interstitial.Show();
            }
        }
        #endregion

        #region Callbacks
        private void HandleAdClosed(object sender, EventArgs args)
        {
            ReloadInterstitialAds();
        }
        #endregion
    }
}
