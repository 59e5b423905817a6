namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Platform interstitial operations: create, load, check readiness, show and destroy.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial with the specified ad unit ID.
        void CreateInterstitialAd(string adUnitId);

        // Make Interstitial ad request.
        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
