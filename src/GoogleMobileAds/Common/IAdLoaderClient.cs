/*
 * Loads ads from an AdRequest and reports failure or a loaded custom native template ad through
 * events.
 */
using GoogleMobileAds.Api;

using System;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
