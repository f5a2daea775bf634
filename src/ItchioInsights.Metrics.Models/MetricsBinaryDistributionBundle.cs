/*
 * Groups one MetricsBinaryDistributionCollection per item kind, each written to JSON under a fixed
 * key such as "game_mods" or "physical_games". Every property starts as a new collection with all
 * counts at zero, so a fresh bundle can be filled in without null checks.
 */
using Newtonsoft.Json;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsBinaryDistributionBundle
    {
        /// <summary>
        /// Newtonsoft.Json leaves this preset instance in place when the key is missing from the
        /// input. An explicit null value for the key still sets the property to null.
        /// </summary>
        [JsonProperty("soundtracks")]
        public MetricsBinaryDistributionCollection Soundtracks { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("books")]
        public MetricsBinaryDistributionCollection Books { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("misc")]
        public MetricsBinaryDistributionCollection Misc { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("comics")]
        public MetricsBinaryDistributionCollection Comics { get; set; } =
            new MetricsBinaryDistributionCollection();

        /// <summary>
        /// The attribute fixes the snake_case key, so renaming the C# property does not change the
        /// JSON.
        /// </summary>
        [JsonProperty("game_mods")]
        public MetricsBinaryDistributionCollection GameMods { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("game_assets")]
        public MetricsBinaryDistributionCollection GameAssets { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("physical_games")]
        public MetricsBinaryDistributionCollection PhysicalGames { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("tools")]
        public MetricsBinaryDistributionCollection Tools { get; set; } =
            new MetricsBinaryDistributionCollection();

        [JsonProperty("games")]
        public MetricsBinaryDistributionCollection Games { get; set; } =
            new MetricsBinaryDistributionCollection();

        /// <summary>
        /// There are ten kinds in all, the same ten keys used by the other bundles and the same ten
        /// names as the counters in MetricsTotals.
        /// </summary>
        [JsonProperty("items")]
        public MetricsBinaryDistributionCollection Items { get; set; } =
            new MetricsBinaryDistributionCollection();
    }
}
