/*
 * Stores objects as JSON strings in MAUI Preferences, one entry per key. Save and Load reject an
 * empty key, and Load reports false for a missing or null entry. Save reports serialization or
 * write failures to analytics instead of throwing.
 */
using System.Diagnostics.CodeAnalysis;
using ItchioInsights.Interfaces;
using Newtonsoft.Json;
using Microsoft.Maui.Storage;

namespace ItchioInsights.Services;

    internal class StorageService : IStorageService
    {
        private readonly IAnalyticsService _analytics;

        public StorageService(IAnalyticsService analyticsService)
        {
            _analytics = analyticsService;
        }

        public void Save<T>(string key, T data) where T : class
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            if (data is null)
            {
                return;
            }

            try
            {
                Preferences.Set(key, JsonConvert.SerializeObject(data));
            }
            catch (Exception ex)
            {
                // The tracking task is not awaited, which keeps Save synchronous.
                _analytics.TrackExceptionAsync(ex, new Dictionary<string, string> { { "Key", key } });
            }
        }

        public bool Load<T>(string key, [NotNullWhen(true)] out T? data) where T : class
        {
            if (string.IsNullOrEmpty(key))
            {
                data = null;
                return false;
            }

            if (!Contains(key))
            {
                data = null;
                return false;
            }

            var raw = Preferences.Get(key, null);
            if (raw is null)
            {
                data = null;
                return false;
            }

            // Deserialization sits outside any try, so malformed stored JSON throws to the caller.
            data = JsonConvert.DeserializeObject<T>(raw);
            return true;
        }

        public bool Contains(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            return Preferences.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                // An empty key counts as already removed.
                return true;
            }

            Preferences.Remove(key);
            // Success is judged by checking the key again, not by the result of the Remove call.
            return !Contains(key);
        }
    }
