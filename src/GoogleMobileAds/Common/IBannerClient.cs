namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;
    using UnityEngine;

    // Client interface that defines available member fields and functions for BannerView objects in
    // different platforms.
    internal interface IBannerClient
    {
        // Gets or sets a delegate that is called when an ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Gets or sets a delegate that is called when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Gets or sets a delegate that is called when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Gets or sets a delegate that is called when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Gets or sets a delegate that is called when an ad action causes the user to leave the
        // application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the ad.
        void ShowBannerView();

        // Hides the ad.
        void HideBannerView();

        // Destroys the ad.
        void DestroyBannerView();
    }
}
