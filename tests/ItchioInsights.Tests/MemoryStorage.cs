/*
 * Keeps IStorageService values in memory as JSON text, so each Load returns a newly deserialized
 * object, never the one saved.
 */
using ItchioInsights.Interfaces;
using Newtonsoft.Json;

namespace ItchioInsights.Tests;

/// <summary>Preferences kept in memory, serialized as StorageService keeps them.</summary>
sealed class MemoryStorage : IStorageService
{
    readonly Dictionary<string, string> _values = new();

    public void Save<T>(string key, T data) where T : class => _values[key] = JsonConvert.SerializeObject(data);

    public bool Load<T>(string key, out T data) where T : class
    {
        // A missing key and JSON that reads back as null both give false with data null.
        data = _values.TryGetValue(key, out var raw) ? JsonConvert.DeserializeObject<T>(raw) : null;
        return data != null;
    }

    public bool Contains(string key) => _values.ContainsKey(key);
    public bool Remove(string key) => _values.Remove(key);
}
