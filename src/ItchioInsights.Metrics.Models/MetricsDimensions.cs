/*
 * Defines string constants naming metric dimensions.
 */
namespace ItchioInsights.Metrics.Models
{
    public class MetricsDimensions
    {
        /// <summary>
        /// Const values compile into callers, so changing one requires rebuilding them.
        /// </summary>
        public const string timestamp = "timestamp";
        public const string totals = "totals";
        public const string raw_distributions = "raw_distributions";
        public const string binary_distributions = "binary_distributions";
    }
}
