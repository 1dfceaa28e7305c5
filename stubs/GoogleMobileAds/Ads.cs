// Stand-in for AdMob (GoogleMobileAds.Api): no ad network; every request yields a test ad at once,
// and what a real ad would put on the screen is written to standard output.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static AdSize SmartBanner = new AdSize();
    }

    // Every ad is a test ad here, so the test devices are not kept.
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            Console.WriteLine("banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            Console.WriteLine("banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Showing uses the ad up until the next LoadAd.
        public void Show()
        {
            Console.WriteLine("interstitial " + adUnitId + " shown");
            loaded = false;
        }
    }
}
