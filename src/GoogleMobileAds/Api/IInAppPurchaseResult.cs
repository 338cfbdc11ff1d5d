namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface represents an in-app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The ID of the in-app purchase product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// The app calls this method to tell the SDK the valid default in-app purchase are fulfilled.
        /// For example, adding the corresponding amount of gold into player's account.
        /// </summary>
        void FinishPurchase();
    }
}
