// Plain stand-in for the Google Mobile Ads plugin, not the real thing: no network and no ad
// service; each ad writes a line where it would show, and a video is loaded as soon as it is asked for.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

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
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine("ad: banner " + adUnitId + " shows at " + position);

        public void Destroy() => Console.WriteLine("ad: banner " + adUnitId + " is gone");
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId) => this.adUnitId = adUnitId;

        public bool IsLoaded() => adUnitId != null;

        public void Show()
        {
            Console.WriteLine("ad: video " + adUnitId + " shows");
            adUnitId = null;
        }
    }
}
