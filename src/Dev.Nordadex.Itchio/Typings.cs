/*
 * Holds the errors array the API may return and the success-or-failure wrapper that Client hands
 * back.
 */
using System;
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio
{
    public class Errors
    {
        [JsonProperty("errors")]
        public string[] Values;
    }

    public class Result<T>
    {
        public T Value { get; set; }
        public bool Success { get; set; }
        public Exception Error { get; set; }
    }
}
