namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Integers are explicit, so reordering keeps each member's value. Only Success means the
    /// purchase is finished.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The developer was unable to resolve the purchase and it should not
        /// be finished.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// The developer was able to resolve the purchase and it should be
        /// finished.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The purchase was cancelled by the user. The purchase should not be
        /// finished and the entire flow must start over.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// The purchase was deemed by the developer to be invalid and the
        /// purchase should not be finished.
        /// </summary>
        InvalidProduct = 3
    }
}
