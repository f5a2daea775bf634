/*
 * Routes analytics events and exceptions into Serilog's static logger, which Initialize configures
 * to write to Sentry at Information level and above.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.Extensions;
using Serilog;

namespace ItchioInsights.Services;

public class SentryAnalyticsService : IAnalyticsService
{
    public void Initialize()
    {
        InitLogger();
    }

    /// <summary>
    /// Logging is synchronous, so both tracking methods return an already completed task; metadata,
    /// when given, is appended to the message as serialized text.
    /// </summary>
    public Task TrackEventAsync(string evtName, Dictionary<string, string>? metadata = null)
    {
        if (metadata is null)
        {
            Log.Information(evtName);
        }
        else
        {
            Log.Information($"{evtName} - {metadata.SafeSerialize()}");
        }

        return Task.CompletedTask;
    }

    public Task TrackExceptionAsync(Exception exception, Dictionary<string, string>? metadata = null)
    {
        if (metadata is null)
        {
            Log.Error(exception, exception.Message);
        }
        else
        {
            Log.Error(exception, $"{exception.Message} - {metadata.SafeSerialize()}");
        }

        return Task.CompletedTask;
    }

    void InitLogger()
    {
        // Replaces the global Log.Logger, so events logged before this call are not sent to
        // Sentry.
        Log.Logger = new LoggerConfiguration()
            .WriteTo.Sentry(o =>
            {
                o.Dsn = "YOUR_SENTRY_DSN";
                o.Environment = "RELEASE";
            })
            .MinimumLevel.Information()
            .CreateLogger();
    }
}
