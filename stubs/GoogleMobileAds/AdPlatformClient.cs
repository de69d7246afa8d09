// Stands in for the ad platform behind the Google Mobile Ads plugin: no ad is fetched or drawn. It
// logs through Debug.Log what a phone would show, once for each change, and each interstitial's
// release. An interstitial counts as loaded from LoadAd until it is shown or destroyed, and is closed
// right after it is shown.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal class AdPlatformClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private readonly IAdListener listener;
        private bool bannerShown;
        private bool loaded;

        public AdPlatformClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            bannerShown = true;
            Debug.Log("Ad: banner " + adUnitId + " created at " + position);
        }

        void IGoogleMobileAdsBannerClient.LoadAd(AdRequest request)
        {
            Debug.Log("Ad: banner loaded");
        }

        void IGoogleMobileAdsInterstitialClient.LoadAd(AdRequest request)
        {
            if (!loaded)
            {
                loaded = true;
                Debug.Log("Ad: interstitial loaded");
            }
        }

        public void ShowBannerView() { }

        public void HideBannerView() { }

        public void DestroyBannerView()
        {
            if (bannerShown)
            {
                bannerShown = false;
                Debug.Log("Ad: banner destroyed");
            }
        }

        public void CreateInterstitialAd(string adUnitId) { }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowInterstitial()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("Ad: interstitial shown");
                Debug.Log("Ad: interstitial closed");
                listener.FireAdClosed();
            }
        }

        public void DestroyInterstitial()
        {
            loaded = false;
            Debug.Log("Ad: interstitial destroyed");
        }
    }
}
