// Stands in for the Google Mobile Ads plugin's public classes: only the members that the game's two
// ad scripts call. A BannerView and an InterstitialAd drive the plugin's own client interfaces in
// GoogleMobileAds.Common, which the ad platform's stand-in, AdPlatformClient, implements.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private readonly IGoogleMobileAdsBannerClient client = new AdPlatformClient(null);

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Destroy()
        {
            client.DestroyBannerView();
        }
    }

    /// <summary>
    /// The listener that its client reports to. Only the close is raised: the game listens to no other stage.
    /// </summary>
    public class InterstitialAd : IAdListener
    {
        private readonly IGoogleMobileAdsInterstitialClient client;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            client = new AdPlatformClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }

        void IAdListener.FireAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed(this, EventArgs.Empty);
            }
        }

        void IAdListener.FireAdLoaded() { }
        void IAdListener.FireAdFailedToLoad(string message) { }
        void IAdListener.FireAdOpened() { }
        void IAdListener.FireAdClosing() { }
        void IAdListener.FireAdLeftApplication() { }
    }
}
