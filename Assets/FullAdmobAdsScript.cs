using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class FullAdmobAdsScript : MonoBehaviour
{

    InterstitialAd reklamObjesi;
    public float timer = 0.0f;
    public float spawnTime;
    public bool seviyeCk;
    // Use this for initialization
    void Start()
    {
        string seviye = PlayerPrefs.GetString("Seviye");
        // Every branch sets 10 seconds. If seviyeCk is set and Seviye is not recognised, spawnTime
        // keeps its Inspector value.
        if (seviyeCk)
        {
            if (seviye == "kolay")
            {
                spawnTime = 10.0f;

            }

            else if (seviye == "orta")
            {
                spawnTime = 10.0f;

            }
            else if (seviye == "zor")
            {
                spawnTime = 10.0f;


            }
        }
        else
        {
            spawnTime = 10.0f;
        }
        
        reklamObjesi = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");

        // Register for ad events.
        reklamObjesi.AdClosed += YeniReklamAl;
        // Loads the first ad directly. After that, each AdClosed event requests the next one.
        YeniReklamAl(null,null);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // The interval ends only once the ad has loaded, so one coroutine shows each ad and a slow
        // load doesn't leave several waiting to show it in a burst.
        if (timer > spawnTime && reklamObjesi.IsLoaded())
        {
            StartCoroutine(ReklamiGoster());
            
            timer = 0.0f;
        }
    }
    IEnumerator ReklamiGoster()
    {

        while (!reklamObjesi.IsLoaded())
        {
            yield return null;
        }
        reklamObjesi.Show();

    }
    public void YeniReklamAl(object sender, System.EventArgs args)
    {
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        reklamObjesi.LoadAd(request);


    }
    void OnDestroy()
    {
        // The interstitial and its close handler go with the scene, so a reload doesn't add another.
        reklamObjesi.AdClosed -= YeniReklamAl;
        reklamObjesi.Destroy();
    }
}
