/*
 * Holds one Int32 counter per item attribute, using the same eighteen names as
 * MetricsBinaryDistributionCollection, all starting at zero.
 */
using System;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsIntDistributionCollection
    {
        /// <summary>
        /// These counters carry no JsonProperty attributes, so their keys are the PascalCase
        /// property names. A missing key leaves the counter at 0, while a JSON null cannot convert
        /// to Int32 and makes deserialization fail.
        /// </summary>
        public Int32 Price { get; set; }
        public Int32 Currency { get; set; }
        public Int32 Category { get; set; }
        public Int32 Status { get; set; }
        public Int32 Platforms { get; set; }
        public Int32 Authors { get; set; }
        public Int32 Publisher { get; set; }
        public Int32 Tags { get; set; }
        public Int32 Genre { get; set; }
        public Int32 Rating { get; set; }
        public Int32 ReviewsCount { get; set; }
        public Int32 MadeWith { get; set; }
        public Int32 AverageSession { get; set; }
        public Int32 Languages { get; set; }
        public Int32 Inputs { get; set; }
        public Int32 Accessibility { get; set; }
        public Int32 AssetLicense { get; set; }
        public Int32 Multiplayer { get; set; }
    }
}
