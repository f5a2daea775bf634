/*
 * Holds one MetricsBinaryDistribution per item attribute, from Price to Multiplayer, each preset
 * to an empty instance with both counts at zero. The eighteen properties match
 * MetricsIntDistributionCollection name for name, so the two can be read side by side per
 * attribute.
 */
namespace ItchioInsights.Metrics.Models
{
    public class MetricsBinaryDistributionCollection
    {
        /// <summary>
        /// None of these properties has a JsonProperty attribute, so Newtonsoft.Json uses the
        /// property names as written. Keys therefore appear as "Price", "ReviewsCount" and so on,
        /// in PascalCase, unlike the bundle keys above them.
        /// </summary>
        public MetricsBinaryDistribution Price { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Currency { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Category { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Status { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Platforms { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Authors { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Publisher { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Tags { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Genre { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Rating { get; set; } =
            new MetricsBinaryDistribution();

        /// <summary>
        /// Renaming a property here changes its JSON key. Under default settings, JSON written
        /// under the old name is then ignored on read, and the property keeps its zero-count
        /// default.
        /// </summary>
        public MetricsBinaryDistribution ReviewsCount { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution MadeWith { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution AverageSession { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Languages { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Inputs { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution Accessibility { get; set; } =
            new MetricsBinaryDistribution();

        public MetricsBinaryDistribution AssetLicense { get; set; } =
            new MetricsBinaryDistribution();

        /// <summary>
        /// After this entry the attribute list ends, at eighteen entries, matching the eighteen
        /// Int32 counters of MetricsIntDistributionCollection.
        /// </summary>
        public MetricsBinaryDistribution Multiplayer { get; set; } =
            new MetricsBinaryDistribution();
    }
}
