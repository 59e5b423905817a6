// Stand-in for the ad service's interstitial: it serves a blank ad at once.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full-screen ad for one ad unit; showing it uses the loaded ad up.
    /// </summary>
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("interstitial " + adUnitId + " shown");
            loaded = false;
        }
    }
}
