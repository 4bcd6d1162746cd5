namespace GoogleMobileAds.Api
{
    using UnityEngine;

    /// <summary>
    /// Defines the developer's resolution of a custom in-app purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Represents an in-app purchase that failed to be processed.
        /// </summary>
        Failure,

        /// <summary>
        /// Represents an in-app purchase that has been successfully processed.
        /// </summary>
        Success,

        /// <summary>
        /// Represents an in-app purchase that was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Represents an in-app purchase for a product that was not recognized.
        /// </summary>
        InvalidProduct
    }

    /// <summary>
    /// Represents a custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Completes the custom in-app purchase.
        /// </summary>
        /// <param name="resolution">Resolution of the in-app purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// Implemented by the app to handle purchases it processes itself rather than through the
    /// default processor.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives a pending purchase. The purchase is completed by calling RecordResolution with
        /// one of the PurchaseResolutionType values.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
