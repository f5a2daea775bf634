/*
 * A top-level snapshot that gathers item totals and several per-kind distribution bundles under
 * camelCase keys. It serializes itself to indented JSON and reads itself back from a string, and
 * one bundle type serves the raw, top and bottom distributions.
 */
using Newtonsoft.Json;
using System;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsBundle
    {
        [JsonProperty("timestamp")]
        public String Timestamp { get; set; }

        /// <summary>
        /// These members have no initializer, unlike the nested bundles, so they stay null in a new
        /// instance until assigned.
        /// </summary>
        [JsonProperty("totals")]
        public MetricsTotals Totals { get; set; }

        [JsonProperty("rawDistributions")]
        public MetricsDistributionBundle RawDistributions { get; set; }

        [JsonProperty("binaryDistributions")]
        public MetricsBinaryDistributionBundle BinaryDistributions { get; set; }

        [JsonProperty("customTotals")]
        public MetricsIntDistributionBundle CustomTotals { get; set; }

        [JsonProperty("topDistributions")]
        public MetricsDistributionBundle TopDistributions { get; set; }

        [JsonProperty("bottomDistributions")]
        public MetricsDistributionBundle BottomDistributions { get; set; }

        public MetricsBundle() {
            // The timestamp is the current UTC time in ticks (100-nanosecond units), stored as a
            // decimal string. On deserialization this constructor runs first, and the stored value
            // then overwrites it.
            Timestamp = DateTime.UtcNow.Ticks.ToString();
        }

        public string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public static MetricsBundle FromString(String data)
        {
            // Null or empty input returns null instead of throwing, so callers must check the
            // result.
            if (String.IsNullOrEmpty(data))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<MetricsBundle>(data);
        }
    }
}
