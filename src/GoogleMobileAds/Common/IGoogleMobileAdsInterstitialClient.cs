namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Internal implementation of the GoogleMobileAds.Api.InterstitialAd interface.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an interstitial with the specified ad unit Id.
        void CreateInterstitialAd(string adUnitId);

        // Load an ad using the specified ad request parameters.
        void LoadAd(AdRequest request);

        // Check if the ad is loaded and ready to be displayed.
        bool IsLoaded();

        // Show the ad.  The ad must be ready to show (ie. loaded).
        void ShowInterstitial();

        // Destroy the interstitial.  The interstitial should not be used in any way after being destroyed.
        void DestroyInterstitial();
    }
}
