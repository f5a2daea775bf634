/*
 * Keeps a metrics bundle fresh by comparing a small remote timestamp with the one stored beside
 * the local copy. GetMetricsAsync polls that timestamp and serves the in-memory or stored bundle
 * while it is current or while the remote cannot be reached. Otherwise it downloads, unzips and
 * deserializes a new bundle, then saves the bundle and its timestamp through IStorageService.
 * _localMetrics holds whatever was last loaded or downloaded by this singleton.
 */
using ItchioInsights.Configuration;
using ItchioInsights.Interfaces;
using ItchioInsights.Metrics.Models;
using Newtonsoft.Json;

namespace ItchioInsights.Services;

internal class MetricsService : IMetricsService
{
    private const string MetricsKey = "Keys/Dev/Nordadex/ItchioInsights/Metrics";
    private const string MetricsTimestampKey = "Keys/Dev/Nordadex/ItchioInsights/Metrics/Timestamp";

    private readonly IStorageService _storage;
    private readonly HttpClient _httpClient;

    private MetricsBundle? _localMetrics;
    private readonly IAnalyticsService _analytics;

    public MetricsService(IStorageService storageService, HttpClient httpClient, IAnalyticsService analytics)
    {
        _storage = storageService;
        _httpClient = httpClient;
        _analytics = analytics;
    }

    public async Task<MetricsBundle?> GetMetricsAsync(int attempts = 5, int attemptDelayMs = 3000)
    {
        // Clamped so at least one request is made and each retry waits at least a second; for
        // example, attempts 0 and delay 500 become 1 and 1000.
        attempts = Math.Max(1, attempts);
        attemptDelayMs = Math.Max(1000, attemptDelayMs);
        long? remoteTimestampTicks = null;
        for (int i = 0; i < attempts; i++)
        {
            remoteTimestampTicks = await GetRemoteMetricsTimestampAsync();
            if (remoteTimestampTicks != null)
            {
                break;
            }

            // The delay also follows the final failed attempt, so five failures at 3000 ms spend
            // 15 s waiting before the fallback starts.
            await Task.Delay(attemptDelayMs);
        }

        // An unknown remote timestamp is treated like an up-to-date one, so an offline user keeps
        // whatever is cached; if nothing is cached, a download is still tried.
        if (remoteTimestampTicks == null || AreMetricsUpToDate(remoteTimestampTicks.Value))
        {
            if (_localMetrics != null)
            {
                return _localMetrics;
            }

            _localMetrics = LoadMetrics();
            if (_localMetrics != null)
            {
                return _localMetrics;
            }
        }

        var downloaded = await DownloadMetricsAsync();
        if (downloaded != null)
        {
            _localMetrics = downloaded;
            SaveMetrics(_localMetrics);

            // The bundle's own Timestamp is saved when it parses as a number; otherwise the
            // current UTC ticks are saved.
            long currentMetricsTimestamp = DateTime.UtcNow.Ticks;
            if (long.TryParse(_localMetrics.Timestamp, out long parsedLocalMetricsTimestamp))
            {
                currentMetricsTimestamp = parsedLocalMetricsTimestamp;
            }

            SaveTimestamp(currentMetricsTimestamp);

            return _localMetrics;
        }

        return null;
    }

    public void ClearMetrics()
    {
        // Only the stored copies are removed; _localMetrics keeps any bundle already held in
        // memory by this instance.
        _storage.Remove(MetricsTimestampKey);
        _storage.Remove(MetricsKey);
    }

    private async Task<MetricsBundle?> DownloadMetricsAsync()
    {
        try
        {
            var response = await _httpClient.GetAsync(AppConfiguration.MetricsDownloadUrl);
            var content = await response.Content.ReadAsByteArrayAsync();
            var decompressed = ZipHelperLib.ZipHelper.Unzip(content);
            return JsonConvert.DeserializeObject<MetricsBundle>(decompressed);
        }
        catch (Exception ex)
        {
            await _analytics.TrackExceptionAsync(ex);
        }

        return null;
    }

    private async Task<long?> GetRemoteMetricsTimestampAsync()
    {
        try
        {
            var response = await _httpClient.GetAsync(AppConfiguration.MetricsTimestampDownloadUrl);
            var timestamp = await response.Content.ReadAsStringAsync();
            // Quotes are stripped so that a JSON-quoted number such as "12345" parses as 12345.
            timestamp = timestamp.Replace("\"", "");
            if (long.TryParse(timestamp, out long parsedTimestamp))
            {
                return parsedTimestamp;
            }
        }
        catch (Exception ex)
        {
            await _analytics.TrackExceptionAsync(ex);
        }

        return null;
    }

    private bool AreMetricsUpToDate(long ticks)
    {
        var stored = LoadTimestamp();
        if (stored == null)
        {
            return false;
        }

        // Stored ticks equal to or newer than the remote count as current, for example stored 200
        // against remote 150; a missing stored timestamp forces a download.
        return stored >= ticks;
    }

    private MetricsBundle? LoadMetrics()
    {
        if (_storage.Load<MetricsBundle>(MetricsKey, out var result))
        {
            return result;
        }

        return null;
    }

    private void SaveMetrics(MetricsBundle metrics)
    {
        _storage.Save(MetricsKey, metrics);
    }

    private long? LoadTimestamp()
    {
        if (_storage.Load<string>(MetricsTimestampKey, out var result)
            && long.TryParse(result, out long parsedTimestamp))
        {
            return parsedTimestamp;
        }

        return null;
    }

    private void SaveTimestamp(long timestamp)
    {
        _storage.Save(MetricsTimestampKey, timestamp.ToString());
    }
}
