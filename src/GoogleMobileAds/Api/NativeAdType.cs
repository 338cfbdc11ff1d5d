using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad types as mentioned in AdMob Console.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom Native Template Ad.
        /// </summary>
        CustomTemplate
    }
}
