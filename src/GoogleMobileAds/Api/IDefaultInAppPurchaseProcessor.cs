namespace GoogleMobileAds.Api
{
    /// <summary>
    /// ProcessCompletedInAppPurchase receives an IInAppPurchaseResult, whose FinishPurchase the app
    /// calls once the item has been fulfilled; IsValidPurchase sees only the SKU.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// This callback method is invoked when a default in-app purchase is successfully validated
        /// by Google Play.
        /// </summary>
        /// <param name="result">Purchase data of the successful validation.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Validates a default in-app purchase(non in-game record). This method is invoked
        /// when a default in-app purchase is made.
        ///
        /// The app needs to return true or false to tell the SDK whether to proceed with this
        /// purchase or abort it.
        /// </summary>
        /// <param name="sku">SKU for the in-app product queried in purchase call.</param>
        /// <returns>Whether to proceed with this purchase.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Provides Base64 encoded android public key used in validating incoming purchases.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
