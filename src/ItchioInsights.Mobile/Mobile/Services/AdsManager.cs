// =============================================================================
// Mobile > Services > AdsManager.cs
// =============================================================================
// Very simple Ads manager.
// Will show full screen Ads between 5 minutes of each other.
// -----------------------------------------------------------------------------

using MarcTron.Plugin;
using Newtonsoft.Json;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ItchioInsights.Mobile.Services
{
  internal class AdsManager
  {
    private const string AdsKey = @"Keys/Dev/Nordadex/ItchioInsights/Ads";

    // ---

    public static void showAds()
    {
      if(shouldShowAds()) {
        // Very simple ad manager.
        // I am aware MarcTron has ways to preload, show, etc. but simple is fine for now.
        CrossMTAdmob.Current.OnInterstitialLoaded -= onAdReady;
        // Removing the handler first keeps repeated showAds calls from attaching onAdReady twice,
        // which would show and record one loaded ad several times.
        CrossMTAdmob.Current.OnInterstitialLoaded += onAdReady;
        CrossMTAdmob.Current.LoadInterstitial(@"ca-app-pub-3940256099942544/8691691433");
      }
    }

    // ---

    public static void reset()
    {
      // With the key gone, the next shouldShowAds returns true at once.
      Preferences.Remove(AdsKey);
    }

    // ---

    public class AdsInfo
    {
      // Keeping it simple - we just keep here infos about ads
      // and save in Preferences when we show Ads for next times.

      public bool everShownAds;
      public DateTime lastAdsTime;

      // ---

      public AdsInfo(){}
    }

    // ---

    private static bool onShowAds()
    {
      // Always update last known time for Ads show.
      string jsonString = JsonConvert.SerializeObject(new AdsInfo {
        everShownAds = true,
        lastAdsTime = DateTime.Now
      });
      // The time is saved only when an ad has loaded. A load that never fires leaves the old time
      // in place, so the next call tries again.
      Preferences.Set(AdsKey, jsonString);
      return true;
    }

    // ---

    private static bool shouldShowAds()
    {
      // Main algorithm used by showAds.

      if(!Preferences.ContainsKey(AdsKey)) {
        // First time. We can show Ads.
        return true;
      }

      string jsonString = Preferences.Get(AdsKey, string.Empty);
      if(string.IsNullOrWhiteSpace(jsonString)) {
        // Empty. We can show ad.
        return true;
      }

      AdsInfo? jsonValue = JsonConvert.DeserializeObject<AdsInfo>(jsonString);
      if(jsonValue == null) {
        // Bad parsing. We can show ad.
        return true;
      }

      if(!jsonValue.everShownAds) {
        // Never seen ads? Show!
        return true;
      }

      // The comparison is strict and uses local time. Saved at 10:00, an ad may show from just
      // after 10:05.
      if(DateTime.Now > (jsonValue.lastAdsTime + TimeSpan.FromMinutes(5))) {
        // More than 5 minutes since last time, we can show ads.
        return true;
      }

      // We shouldn't show ads now. Give the user a bit of chill-out time.
      return false;
    }

    // ---

    private static void onAdReady(object? sender, EventArgs e)
    {
      // When Ad is loaded, show it.
      CrossMTAdmob.Current.ShowInterstitial();

      // Track it.
      AppCenterAnalyticsManager.addAdsEvent(AppCenterAnalyticsManager.Events.Ads.SHOWN);

      // Update preferences.
      onShowAds();
    }
  }
}

// =============================================================================
/* AdsManager.cs */
