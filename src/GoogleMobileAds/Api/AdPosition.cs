namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of an ad view in Banner, NativeExpress and MREC Ad objects.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top center of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The bottom center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The center of the screen.
        /// </summary>
        Center
    }
}
