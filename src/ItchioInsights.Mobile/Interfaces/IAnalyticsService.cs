/*
 * Declares the analytics contract: an initialization call, event tracking and exception tracking,
 * both with optional string metadata, and a nested class of event-name constants grouped into page
 * views, user actions, ads and browser launches. The view models here report caught exceptions
 * through TrackExceptionAsync with a SOURCE metadata key naming themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ItchioInsights.Interfaces;

public interface IAnalyticsService
{
    void Initialize();
    /// <summary>
    /// Metadata defaults to null, so an implementation has to accept calls that carry no extra
    /// properties; keys and values are plain strings.
    /// </summary>
    Task TrackEventAsync(string evtName, Dictionary<string, string>? metadata = null);
    Task TrackExceptionAsync(Exception exception, Dictionary<string, string>? metadata = null);
    /// <summary>
    /// Callers pass these names as evtName so every screen shares one spelling; being const, their
    /// values are compiled into calling code, so changing one needs callers rebuilt.
    /// </summary>
    public class Events {
        #region Page Events

    /// <summary>
    /// Page events name the screen being shown, one constant per page.
    /// </summary>
    public const string EvtPageSplash = "PAGE_SPLASH";
    public const string EvtPageOnBoarding = "PAGE_ONBOARDING";
    public const string EvtPageAuth = "PAGE_AUTH";
    public const string EvtPageLogin = "PAGE_LOGIN";
    public const string EvtPageGames = "PAGE_GAMES";
    public const string EvtPageGameDetails = "PAGE_GAME_DETAILS";
    public const string EvtPageInsights = "PAGE_INSIGHTS";
    public const string EvtPageInsightsSelector = "PAGE_INSIGHTS_SELECTOR";
    public const string EvtPageInsightsDetails = "PAGE_INSIGHTS_DETAILS";
    public const string EvtPageInsightsRaw = "PAGE_INSIGHTS_RAW";
    public const string EvtPageInsightsBinary = "PAGE_INSIGHTS_BINARY";
    public const string EvtPageInsightsLeaderboard = "PAGE_INSIGHTS_LEADERBOARD";
    public const string EvtPageAbout = "PAGE_ABOUT";

    #endregion

    #region UserAction Events

    /// <summary>
    /// User action events record choices such as sharing, rating, signing out and the OAuth steps.
    /// </summary>
    public const string EvtUserActionShare = "USER_ACTION_SHARE";
    public const string EvtUserActionRating = "USER_ACTION_RATING";
    public const string EvtUserActionSignOut = "USER_ACTION_SIGN_OUT";
    public const string EvtUserActionProfile = "USER_ACTION_PROFILE";
    public const string EvtUserActionOAuth = "USER_ACTION_OAUTH";
    public const string EvtUserActionOAuthPasted = "USER_ACTION_OAUTH_PASTED";

    #endregion

    #region Ads Events

    /// <summary>
    /// Ad events pair each load and show with a success or failure name, plus impression, close and
    /// click.
    /// </summary>
    public const string EvtAdsShowSuccess = "ADS_SHOW_SUCCESS";
    public const string EvtAdsShowFailed = "ADS_SHOW_FAILED";
    public const string EvtAdsLoadSuccess = "ADS_LOAD_SUCCESS";
    public const string EvtAdsLoadFailed = "ADS_LOAD_FAILED";
    public const string EvtAdsImpression = "ADS_IMPRESSION";
    public const string EvtAdsClosed = "ADS_CLOSED";
    public const string EvtAdsClicked = "ADS_CLICKED";

    #endregion

    #region Browser Events

    public const string EvtBrowserExternal = "BROWSER_EXTERNAL";
    public const string EvtBrowserSystemPreferred = "BROWSER_SYSTEM_PREFERRED";
    #endregion
    }
}
