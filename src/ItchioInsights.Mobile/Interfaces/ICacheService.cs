/*
 * Contract holding a selected Game and category distributions as settable properties.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Models;

namespace ItchioInsights.Interfaces;

public interface ICacheService
{
    Game SelectedGame { get; set; }
    CategoryDataPointCollections CategoryDistributions { get; set; }
}
