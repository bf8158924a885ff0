// Stand-in for GoogleMobileAds and GoogleMobileAds.Api (AdMob plug-in): a banner that logs what it was asked.
using UnityEngine;

namespace GoogleMobileAds { }

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        readonly string name;

        AdSize(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("BannerView " + adUnitId + " " + adSize + " at " + position);
        }

        /// <summary>
        /// Only logs; unlike the plug-in, no ad is requested, loaded or shown.
        /// </summary>
        public void LoadAd(AdRequest request) { Debug.Log("BannerView.LoadAd " + adUnitId); }
    }
}
