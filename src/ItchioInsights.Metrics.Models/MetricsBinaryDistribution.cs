/*
 * Holds a pair of long counters serialized as "yes" and "no", which ToString renders as "Y: 3 - N:
 * 5".
 */
using Newtonsoft.Json;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsBinaryDistribution
    {
        [JsonProperty("yes")]
        public long Yes { get; set; }

        [JsonProperty("no")]
        public long No { get; set; }

        public override string ToString()
        {
            return $"Y: {Yes} - N: {No}";
        }
    }
}
