// =============================================================================
// Mobile > Services > AppCenterAnalyticsManager.cs
// =============================================================================
// This class handles all Microsoft AppCenter analytics, so we don't spread the
// code on other pages (DRY and less work.)
// -----------------------------------------------------------------------------

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ItchioInsights.Mobile.Services
{
  public class AppCenterAnalyticsManager
  {
    public class Events
    {
      // Workaround to not spread all hardcoded Events name and splitting
      // Events domains in the AppCenter manager instead of the Pages that
      // need it. Sounds like a nice balance between monolithic and scattered domains.
      public enum Pages
      {
        /// <summary>
        /// Analytics receive member names through Enum.GetName, not numbers. Renaming a member
        /// changes the recorded value; reordering does not.
        /// </summary>
        SPLASH = 0,
        ONBOARDING,
        AUTH,
        LOGIN,
        CREATIONS,
        CREATIONS_DETAILS,
        INSIGHTS,
        INSIGHTS_SELECTOR,
        INSIGHTS_DETAILS,
        ABOUT,
      }

      public enum InsightsType
      {
        RAW = 0,
        BINARY,
        LEADERBOARD,
      }

      public enum UserAction
      {
        SHARE = 0,
        RATING,
        SIGN_OUT,
        PROFILE,
        OAUTH,
        OAUTH_PASTED,
      }

      public enum Ads
      {
        SHOWN = 0
      }
    }

    // ---

    public static bool initialize()
    {
      // Just initialize service with proper Keys.

      AppCenter.Start("android=<APPCENTER_ANDROID_APP_SECRET>", typeof(Analytics), typeof(Crashes));
      return true;
    }

    // ---

    public static async Task addEvent(string evtName, Dictionary<string, string>? metadata = null)
    {
      // Core of the Manager. Add an analytics event to AppCenter, keeping eyes on AppCenter first.
      // metadata is just an extension in the case we would have dynamic, well, metadata.

      DateTime timerStart = DateTime.Now;
      // Both AppCenter and Analytics must report enabled before tracking. If they don't within 15
      // seconds, the event is dropped without an error.
      while(
        !await AppCenter.IsEnabledAsync() ||
        !await Analytics.IsEnabledAsync()
      ) {
        if(DateTime.Now - timerStart > TimeSpan.FromSeconds(15)) {
          // Nope. No event logged, no app crash.
          return;
        }
        // At 100 ms per check, the loop makes about 150 checks before giving up, plus the time
        // spent in the awaits.
        await Task.Delay(100);
      };

      // Null or empty metadata uses the overload without properties.
      if(metadata == null || metadata.Count == 0) {
        Analytics.TrackEvent(evtName);
      } else {
        Analytics.TrackEvent(evtName, metadata);
      }
    }

    // ---

    public static async Task addPageAppearedEvent(Events.Pages e)
    {
      // The page is sent by name, for example Pages.LOGIN becomes "LOGIN".
      await addEvent("PAGE_APPEARED", new Dictionary<string, string> { { "Name", Enum.GetName(typeof(Events.Pages), e) } });
    }

    // ---

    public static async Task addInsightsSelectedEvent(Events.InsightsType e)
    {
      await addEvent("INSIGHTS_TYPE_SELECTED", new Dictionary<string, string> { { "Type", Enum.GetName(typeof(Events.InsightsType), e) } });
    }

    // ---

    public static async Task addUserActionEvent(Events.UserAction e)
    {
      await addEvent("USER_ACTION", new Dictionary<string, string> { { "Action", Enum.GetName(typeof(Events.UserAction), e) } });
    }

    // ---

    public static async Task addAdsEvent(Events.Ads e)
    {
      await addEvent("ADS", new Dictionary<string, string> { { "Event", Enum.GetName(typeof(Events.Ads), e) } });
    }
  }
}

// =============================================================================
/* AppCenterAnalyticsManager.cs */
