/*
 * Opens a URL outside the app with a fallback: it tries an external browser first, then the
 * system-preferred in-app browser, and logs each attempt and any failure through analytics.
 */
using ItchioInsights.Interfaces;
using Microsoft.Maui.ApplicationModel;


namespace ItchioInsights.Services;

internal class BrowserService : IBrowserService
{
    private readonly IAnalyticsService _analytics;

    public BrowserService(IAnalyticsService analyticsService)
    {
        _analytics = analyticsService;
    }

    public async Task<bool> Open(Uri uri)
    {
        try
        {
            await _analytics.TrackEventAsync("BROWSER_EXTERNAL");
            if (await Browser.OpenAsync(uri, BrowserLaunchMode.External))
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            await _analytics.TrackExceptionAsync(ex);
        }

        // Reached when the external launch threw or returned false; if this attempt also fails,
        // Open returns false.
        try
        {
            await _analytics.TrackEventAsync("BROWSER_SYSTEM_PREFERRED");
            if (await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred))
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            await _analytics.TrackExceptionAsync(ex);
        }

        return false;
    }

    public async Task<bool> Open(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }

        // A malformed non-empty URL makes new Uri throw here, before either guarded launch attempt
        // runs.
        return await Open(new Uri(url));
    }
}
