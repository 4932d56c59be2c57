// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), an ad service: not the real one. An interstitial
// loads at once and Show prints "ad: interstitial".
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { if (loaded) { loaded = false; Console.WriteLine("ad: interstitial"); } }
    }
}
