/*
 * Groups one MetricsIntDistributionCollection per item kind, keyed in JSON the same way as the
 * other bundles. MetricsBundle stores it as CustomTotals, and each kind starts as a new collection
 * whose counters are all zero.
 */
using Newtonsoft.Json;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsIntDistributionBundle
    {
        /// <summary>
        /// Because every kind is preset, reading Soundtracks.Price on a fresh bundle yields 0
        /// instead of a null reference error.
        /// </summary>
        [JsonProperty("soundtracks")]
        public MetricsIntDistributionCollection Soundtracks { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("books")]
        public MetricsIntDistributionCollection Books { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("misc")]
        public MetricsIntDistributionCollection Misc { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("comics")]
        public MetricsIntDistributionCollection Comics { get; set; } =
            new MetricsIntDistributionCollection();

        /// <summary>
        /// As in the other bundles, the multi-word kinds take fixed snake_case keys that differ
        /// from the PascalCase property names.
        /// </summary>
        [JsonProperty("game_mods")]
        public MetricsIntDistributionCollection GameMods { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("game_assets")]
        public MetricsIntDistributionCollection GameAssets { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("physical_games")]
        public MetricsIntDistributionCollection PhysicalGames { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("tools")]
        public MetricsIntDistributionCollection Tools { get; set; } =
            new MetricsIntDistributionCollection();

        [JsonProperty("games")]
        public MetricsIntDistributionCollection Games { get; set; } =
            new MetricsIntDistributionCollection();

        /// <summary>
        /// There are ten kinds in all, matching the ten Int32 counters in MetricsTotals one for
        /// one.
        /// </summary>
        [JsonProperty("items")]
        public MetricsIntDistributionCollection Items { get; set; } =
            new MetricsIntDistributionCollection();
    }
}
