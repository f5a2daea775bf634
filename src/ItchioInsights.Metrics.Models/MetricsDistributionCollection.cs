/*
 * Groups eighteen string-keyed integer maps, one per game attribute, from price and currency
 * through tags and languages to multiplayer. Each starts as an empty Dictionary, so a new instance
 * can be filled or read without null checks, though the public setters can still replace a whole
 * map.
 */
using System;
using System.Collections.Generic;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsDistributionCollection
    {
        /// <summary>
        /// Keys use the default string comparer, which is ordinal and case-sensitive, so "Free" and
        /// "free" become separate entries; reading an absent key through the indexer throws
        /// KeyNotFoundException, so TryGetValue suits lookups.
        /// </summary>
        public Dictionary<String, Int32> Price { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Currency { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Category { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Status { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Platforms { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Authors { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Publisher { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Tags { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Genre { get; set; } =
            new Dictionary<String, Int32>();

        /// <summary>
        /// Even numeric attributes such as Rating and ReviewsCount take string keys, so a number
        /// must be formatted first, and "4" and "4.0" count as two keys.
        /// </summary>
        public Dictionary<String, Int32> Rating { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> ReviewsCount { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> MadeWith { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> AverageSession { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Languages { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Inputs { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Accessibility { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> AssetLicense { get; set; } =
            new Dictionary<String, Int32>();

        public Dictionary<String, Int32> Multiplayer { get; set; } =
            new Dictionary<String, Int32>();
    }
}
