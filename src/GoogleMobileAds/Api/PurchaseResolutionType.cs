namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents resolution of a purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Indicates that the resolution of the purchase is failure.
        /// </summary>
        Failure,

        /// <summary>
        /// Indicates that the resolution of the purchase is success.
        /// </summary>
        Success,

        /// <summary>
        /// Indicates that the resolution of the purchase is cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Special resolution type to invalid a purchase.
        /// </summary>
        InvalidProduct
    }

}
