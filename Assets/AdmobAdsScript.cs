/*
 * Shows a banner ad at the bottom of the screen. Start builds and loads the banner. Update removes
 * it on each frame while the loaded scene's name contains "sah" or "Sayi".
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AdmobAdsScript : MonoBehaviour {
    private float reklamBelirmeAni;

    private bool reklamDurumu;

    public BannerView reklamObjesi;

    private void Start() {
        this.reklamBelirmeAni = Time.time + 2f;
        this.reklamObjesi = new BannerView("YOUR_ADMOB_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        this.reklamObjesi.LoadAd(request);
    }

    /// <summary>
    /// The scene "sahne" contains "sah", so the banner is removed there. Start runs once per
    /// instance, so no new banner is loaded afterwards.
    /// </summary>
    private void Update() {
        if (Application.loadedLevelName.Contains("sah")) {
            this.reklamObjesi.Destroy();
        }
        if (Application.loadedLevelName.Contains("Sayi")) {
            this.reklamObjesi.Destroy();
        }
    }

    private void OnDestroy() {
        // The banner leaves with the scene that requested it, so no scene change leaves one on screen.
        this.reklamObjesi.Destroy();
    }
}
