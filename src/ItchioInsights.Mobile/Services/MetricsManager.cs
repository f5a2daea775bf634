/*
 * Downloads a compressed JSON metrics bundle over HTTP and caches it in a static field and in
 * device Preferences. GetMetricsAsync first polls a remote timestamp with retries, then
 * AreMetricsUpToDate compares it with the saved local timestamp. Depending on the result, it
 * returns the cached bundle or downloads, stores and returns a fresh one. The generic Load and
 * Save helpers store JSON strings under the two key constants, and one shared HttpClient serves
 * every request.
 */
using ItchioInsights.Metrics.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using ZipHelperLib;

namespace ItchioInsights.Services
{ 
    // Handles retrieval and caching of the metrics
    class MetricsManager
    {
        public const string MetricsKey = "Keys/Dev/Nordadex/ItchioInsights/Metrics";
        public const string MetricsTimestampKey = "Keys/Dev/Nordadex/ItchioInsights/Metrics/Timestamp";

        static HttpClient _httpClient;
        static HttpClient getHttpClient()
        {
            _httpClient = _httpClient ?? new HttpClient();
            return _httpClient;
        }

        /// <summary>
        /// In-memory copy of the last bundle loaded or downloaded, checked before Preferences when
        /// the cache is used.
        /// </summary>
        public static MetricsBundle _localMetrics = null;
        public static async Task<MetricsBundle> GetMetricsAsync(int attempts = 5, int attemptDelayMs = 3000)
        {
            // Clamps the inputs: 0 attempts becomes 1, and a 500 ms delay becomes 1000 ms.
            attempts = Math.Max(1, attempts);
            attemptDelayMs = Math.Max(1000, attemptDelayMs);
            DateTime? serverTimestamp = null;
            for (int i = 0; i < attempts; i++)
            {
                // The wait comes before each attempt, so even the first request is delayed; with
                // the defaults of 5 attempts at 3000 ms, an unreachable server costs about 15
                // seconds.
                await Task.Delay(attemptDelayMs);
                serverTimestamp = await GetRemoteMetricsTimestamp();
                if (serverTimestamp != null)
                    break;
            }
            // The cache is used when the server timestamp could not be read or is not later than
            // the saved one; if neither memory nor Preferences holds a bundle, execution falls
            // through to a download.
            if (serverTimestamp == null ||
                serverTimestamp != null &&
                AreMetricsUpToDate((DateTime)serverTimestamp))
            {
                if (_localMetrics != null)
                    return _localMetrics;
                else if (LoadMetrics(out _localMetrics))
                    return _localMetrics;
            }
            // A null result here is returned as is, without going back to any cached bundle.
            var metrics = await downloadMetrics();
            if (metrics != null)
            {
                _localMetrics = metrics;
                SaveMetrics(_localMetrics);
                var timeStamp = DateTime.UtcNow;
                // The saved timestamp is the bundle's own Timestamp read as DateTime ticks, so it
                // lines up with the server value; if it does not parse, the current UTC time is
                // stored instead.
                if (long.TryParse(_localMetrics.Timestamp, out var l))
                    timeStamp = new DateTime(l);
                SaveTimestamp(timeStamp);
                return _localMetrics;
            }
            else
            {
                return null;
            }
        }

        private static async Task<MetricsBundle> downloadMetrics()
        {
            try
            {
                var metricsResponse = await getHttpClient().GetAsync("https://metrics-api.example/api/v1/metrics");
                var bytes = await metricsResponse.Content.ReadAsByteArrayAsync();
                // The body is compressed, so it is unzipped to a JSON string first; any network,
                // unzip or JSON failure is caught below and becomes null.
                var unzipped = ZipHelper.Unzip(bytes);
                return JsonConvert.DeserializeObject<MetricsBundle>(unzipped);
            }
            catch
            {
                return null;
            }
        }

        private static async Task<DateTime?> GetRemoteMetricsTimestamp()
        {
            try
            {
                var timestampResponse = await getHttpClient().GetAsync("https://metrics-api.example/api/v1/metrics/timestamp");
                var str = await timestampResponse.Content.ReadAsStringAsync();
                str = str.Replace("\"", ""); // Can't deserialize it normally...
                // The text is read as DateTime ticks once the quotes are gone; unparseable text or
                // any exception yields null, which counts as a failed attempt.
                if (long.TryParse(str, out var l))
                    return new DateTime(l);
            }
            catch { }
            return null;
        }

        private static bool AreMetricsUpToDate(DateTime dateTime)
        {
            if (!LoadTimestamp(out var timestamp))
                return false;
            // Up to date when the server time is equal to or earlier than the saved one; no saved
            // timestamp forces a download.
            return dateTime <= timestamp.Value;
        }

        /// <summary>
        /// Returns false with a default value when the key is missing, the stored string is empty,
        /// or the JSON becomes null; malformed JSON is not caught here.
        /// </summary>
        static bool Load<T>(string key, out T obj)
        {
            obj = default(T);

            if (!Preferences.ContainsKey(key))
            {
                return false;
            }
            string json = Preferences.Get(key, string.Empty);

            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            obj = JsonConvert.DeserializeObject<T>(json);
            if (obj == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serialization or storage errors are swallowed and reported as false.
        /// </summary>
        static bool Save<T>(string key, T obj)
        {
            try
            {
                string json = JsonConvert.SerializeObject(obj);
                Preferences.Set(key, json);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Load the metrics from local device cache, returns true if succeded
        static bool LoadMetrics(out MetricsBundle metrics)
        {
            if (Load<MetricsBundle>(MetricsKey, out var cached))
            {
                metrics = cached;
                return true;
            }
            metrics = null;
            return false;
        }

        // Load the metrics timestamp from local device cache, returns true if succeded
        static bool LoadTimestamp(out DateTime? timestamp)
        {
            if (Load<DateTime>(MetricsTimestampKey, out var cached))
            {
                timestamp = cached;
                return true;
            }
            timestamp = null;
            return false;
        }

        // Save the metrics to local device cache, returns true if succeded
        public static bool SaveMetrics(MetricsBundle metrics)
        {
            return Save<MetricsBundle>(MetricsKey, metrics);
        }

        // Save the metrics timestamp to local device cache, returns true if succeded
        static bool SaveTimestamp(DateTime timestamp)
        {
            return Save<DateTime>(MetricsTimestampKey, timestamp);
        }
    }
}
