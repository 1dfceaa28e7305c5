using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Internal implementation of the GoogleMobileAds.Api.BannerView interface.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Create a banner view with the specified properties.  adUnitId is the ad unit id for
        // a banner ad.  position is one of Top, Bottom, TopLeft, TopRight, BottomLeft, or
        // BottomRight, and determines where on the screen the ad will be displayed.  
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Load an ad using the specified ad request parameters.
        void LoadAd(AdRequest request);

        // Show the ad.  The ad must be ready to show (ie. loaded).
        void ShowBannerView();

        // Hide the ad but do not destroy it.
        void HideBannerView();

        // Destroy the ad.  The banner should not be used in any way after being destroyed.
        void DestroyBannerView();
    }
}
