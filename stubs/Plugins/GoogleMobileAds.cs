// Stand-in for the Google Mobile Ads plugin: a banner with no network; each call is a BANNER line.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static AdSize Banner { get; } = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

        void Print(string call) => Console.WriteLine("BANNER " + call + " " + adUnitId);

        public void LoadAd(AdRequest request) => Print("LoadAd");

        public void Show() => Print("Show");

        public void Hide() => Print("Hide");

        public void Destroy() => Print("Destroy");
    }
}
