namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Should be implemented by publisher to handle custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// This callback method is invoked when a custom in-app purchase is successfully validated
        /// by Google Play.
        /// </summary>
        /// <param name="purchase">Purchase data of the successful validation.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
