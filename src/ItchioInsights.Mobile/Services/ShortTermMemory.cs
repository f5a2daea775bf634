/*
 * Static holders for the selected game and category distributions, kept in memory only and never
 * persisted.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Models;

namespace ItchioInsights.Services
{
    internal class ShortTermMemory
    {
        public static Game SelectedGame { get; set; }
        public static CategoryDataPointCollections CategoryDistributions { get; set; }
    }
}
