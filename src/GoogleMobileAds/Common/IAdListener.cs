namespace GoogleMobileAds.Common
{
    // Defines events that occur in the lifecycle of an interstitial or banner ad.
    internal interface IAdListener
    {
        // Called when the ad is received and loaded.
        void FireAdLoaded();

        // Called when the ad fails to load with an error message.
        void FireAdFailedToLoad (string message);

        // Called when the ad is presented as an overlay that covers the screen
        void FireAdOpened();

        // Called when the ad is about to close and return to the app
        void FireAdClosing();

        // Called when the ad is closed and control is returned to the app.
        void FireAdClosed();

        // Called when the user navigates away from the app, for example when the app goes into
        // the background, or launches a new app such as the Play store when the user has clicked
        // on an ad.
        void FireAdLeftApplication();
    }
}
