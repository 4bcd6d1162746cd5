/*
 * Contracts for completed in-app purchases: validating a product code, processing results, and
 * finishing them.
 */
namespace GoogleMobileAds.Api
{
    using UnityEngine;

    public interface IDefaultInAppPurchaseProcessor
    {
        string AndroidPublicKey { get; }

        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }

    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }
}
