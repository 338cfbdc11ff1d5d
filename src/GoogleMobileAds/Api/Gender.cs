namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values to be used with AdRequest.Builder.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Gender is Male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Gender is Female.
        /// </summary>
        Female = 2
    }
}
