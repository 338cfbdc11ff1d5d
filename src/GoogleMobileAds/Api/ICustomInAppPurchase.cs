using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface represents a custom in-app purchase in the Google Mobile Ads SDK.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The ID of the in-app purchase product.
        /// </summary>
        String ProductId { get; }

        /// <summary>
        /// Record the resolution of the purchase.
        ///
        /// This method needs to be called once and only once in
        /// `ICustomInAppPurchaseProcessor.ProcessInAppPurchase` with the correct value.
        /// </summary>
        ///
        /// <param name="resolution">
        /// Purchase resolution.
        /// </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
