using UnityEngine;

public class DispAd : MonoBehaviour {

    private GoogleMobileAds.Api.InterstitialAd interstitial;

	// Use this for initialization
	void Start () {
        RequestInterstitial();
	}
	
	// Update is called once per frame
	void Update () {

        // Polled every frame because no load event is used; the ad shows once it reports loaded.
        if (interstitial.IsLoaded())
            interstitial.Show();
	}

    /// <summary>
    /// Creates the interstitial and starts its load with an empty request.
    /// </summary>
    private void RequestInterstitial()
    {
            string adUnitId = "YOUR_AD_UNIT_ID";

            // Create an interstitial.
            interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
            // Create an empty ad request.
            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            // Load the interstitial with the request.
            interstitial.LoadAd(request);
    }
}
