namespace GoogleMobileAds.Api
{
    /// <summary>
    /// For purchases checked with the Android key and then finished directly. The file name differs
    /// from the interface name.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        // AndroidPublicKey to use for validating the purchase.
        string AndroidPublicKey { get; }

        // Processes the completed purchase and finishes it.
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // Checks whether the given sku is owned and needs to processed upon Google create.
        bool IsValidPurchase(string sku);
    }
}
