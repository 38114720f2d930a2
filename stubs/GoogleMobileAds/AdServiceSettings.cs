// Stand-in for the Google Mobile Ads service's side (the AdMob console): the ad units the game
// asks for and, for rewarded video units, the reward each pays. A plain stand-in setting read by
// the ad stand-in (Ads.cs); change it here to change what the ads pay.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    internal static class AdServiceSettings
    {
        /// <summary>Rewarded video units → the reward (Type, Amount) a watched video pays.</summary>
        internal static readonly Dictionary<string, (string Type, double Amount)> RewardedUnits =
            new Dictionary<string, (string, double)>
            {
                // GoogleMobileAdsScript.RequestRewardBasedVideo(true): the menu's free-gold video.
                { "YOUR_GOLD_REWARDED_AD_UNIT_ID", ("Gold50", 50) },
                // RequestRewardBasedVideo(false): the match-end video that doubles gold / league points.
                { "YOUR_REWARDED_AD_UNIT_ID", ("GoldAndLeague2X", 1) },
            };

        /// <summary>Banner and interstitial units that serve ads.</summary>
        internal static readonly HashSet<string> DisplayUnits = new HashSet<string>
        {
            "tanimsiz",                     // GoogleMobileAdsScript.RequestBanner
            "YOUR_INTERSTITIAL_AD_UNIT_ID", // GoogleMobileAdsScript.RequestInterstitial
        };
    }
}
