/*
 * Groups one MetricsDistributionCollection per item kind under the same ten JSON keys as the
 * binary and int bundles, each preset to a new instance. MetricsBundle uses this single type for
 * its raw, top and bottom distributions.
 */
using Newtonsoft.Json;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsDistributionBundle
    {
        /// <summary>
        /// A key absent from the JSON input keeps this preset instance. Only an explicit null
        /// leaves the property null.
        /// </summary>
        [JsonProperty("soundtracks")]
        public MetricsDistributionCollection Soundtracks { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("books")]
        public MetricsDistributionCollection Books { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("misc")]
        public MetricsDistributionCollection Misc { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("comics")]
        public MetricsDistributionCollection Comics { get; set; } =
            new MetricsDistributionCollection();

        /// <summary>
        /// The attribute pins snake_case keys such as "game_mods", so the property name can change
        /// without altering the JSON.
        /// </summary>
        [JsonProperty("game_mods")]
        public MetricsDistributionCollection GameMods { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("game_assets")]
        public MetricsDistributionCollection GameAssets { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("physical_games")]
        public MetricsDistributionCollection PhysicalGames { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("tools")]
        public MetricsDistributionCollection Tools { get; set; } =
            new MetricsDistributionCollection();

        [JsonProperty("games")]
        public MetricsDistributionCollection Games { get; set; } =
            new MetricsDistributionCollection();

        /// <summary>
        /// Items is the last of the ten kinds, the same set and order found in every bundle type
        /// here.
        /// </summary>
        [JsonProperty("items")]
        public MetricsDistributionCollection Items { get; set; } =
            new MetricsDistributionCollection();
    }
}
