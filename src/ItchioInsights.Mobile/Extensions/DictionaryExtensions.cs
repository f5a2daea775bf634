/*
 * Serializes a dictionary to JSON with Newtonsoft.Json, returning an empty string instead of
 * throwing when serialization fails.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ItchioInsights.Extensions;

internal static class DictionaryExtensions
{
    internal static string SafeSerialize<T, R>(this Dictionary<T, R> dictionary)
    {
        try
        {
            return JsonConvert.SerializeObject(dictionary);
        }
        catch
        {
            return string.Empty;
        }
    }
}
