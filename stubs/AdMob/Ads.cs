// AdMob stand-in (namespace GoogleMobileAds.Api): no ad network and nothing paid. A request loads
// at once; showing or hiding an ad prints one line saying so.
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class BannerView
    {
        readonly string unitId;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { Console.WriteLine("[ad] banner shown: " + unitId); }
        public void Hide() { Console.WriteLine("[ad] banner hidden: " + unitId); }
        public void Destroy() { }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Console.WriteLine("[ad] interstitial shown: " + unitId); }
        public void Destroy() { }
    }
}
