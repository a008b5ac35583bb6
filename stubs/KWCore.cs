// Stand-in for the publisher's SDK (KWCore.Umbrella and KWAds.Ads.AdsManager): ads, localisation,
// cross-promotion and the player id. No ad network or server is reached: videos and interstitials
// are ready while the host has the device online, a rewarded video reports its result on a later
// frame (Ok unless a test sets NextResult), and each show prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace KWAds.Ads
{
    public class AdsManager
    {
        public enum VideoResult { Ok, Skipped, Failed }

        /// <summary>The result that the next rewarded video reports.</summary>
        public static VideoResult NextResult = VideoResult.Ok;

        public void SetBannerAdsEnabled(bool enabled) => Engine.Output("[ads] banner " + (enabled ? "on" : "off"));
        public bool CanShowInterstitialAd(string placement) => Engine.Online;
        public bool CanShowRewardAd(string placement) => Engine.Online;

        public void ShowInterstitialAd(string placement) => Engine.Output("[ads] interstitial " + placement);

        public void ShowRewardAd(string placement, Action<VideoResult> onResult)
        {
            Engine.Output("[ads] rewarded video " + placement);
            VideoResult result = NextResult;
            Engine.NextFrame(() =>
            {
                Engine.Output("[ads] rewarded video " + placement + ": " + result);
                onResult(result);
            });
        }
    }
}

namespace KWCore
{
    public class Umbrella
    {
        public static Umbrella Instance { get; } = new Umbrella();
        public KWAds.Ads.AdsManager Ads { get; } = new KWAds.Ads.AdsManager();
        public Localisation Localisation { get; } = new Localisation();
        public CrossPromotion CrossPromotion { get; } = new CrossPromotion();
        public Server Server { get; } = new Server();
    }

    /// <summary>A small table of the keys the game asks for; an unknown key gives "".</summary>
    public class Localisation
    {
        private static readonly Dictionary<string, string> _table = new Dictionary<string, string>
        {
            { "GameOver.Title", "Engine overheated!" },
            { "ResultsScreen.Title", "Flight complete" },
            { "ResultsScreen.NewBest", "New best" },
            { "ResultsScreen.Collect", "Collect" },
            { "ResultsScreen.Double", "x2 for a video" },
            { "OfflineScreen.Title", "While you were away" },
            { "Menu.HoldToLaunch", "Hold to launch" },
            { "Upgrades.Speed", "Speed" },
            { "Upgrades.Fuel", "Fuel" },
            { "Upgrades.Earnings", "Earnings" },
            { "Upgrades.Offline", "Offline income" },
            { "Upgrades.Free", "Free" },
            { "Settings.Title", "Settings" },
            { "Skins.Rockets", "Rockets" },
            { "Skins.Planets", "Planets" },
            { "Wipe.Title", "Fly to a new planet? Your height starts again, your money stays" },
            { "NoConnection.Title", "No internet connection" },
            { "Flight.Overheat", "Overheat!" },
            { "Feedback.EmailRecipient", "support@publisher.example" },
            { "Feedback.EmailSubject", "Feedback on {0}" },
            { "Feedback.EmailBody", "Player id: {0}" },
        };

        public string GetLocalisedString(string key) => _table.TryGetValue(key, out var s) ? s : "";
    }

    public class CrossPromotion
    {
        /// <summary>Shows the banner while the device is online.</summary>
        public bool TryShowCrossPromotionAmbient(Transform parent)
        {
            if (Engine.Online) Engine.Output("[promo] cross-promotion banner shown");
            return Engine.Online;
        }
    }

    public class Server
    {
        /// <summary>A player id made on first use and kept in PlayerPrefs.</summary>
        public string GetPlayerID()
        {
            if (!PlayerPrefs.HasKey("PlayerID")) PlayerPrefs.SetString("PlayerID", Guid.NewGuid().ToString("N"));
            return PlayerPrefs.GetString("PlayerID");
        }
    }
}
