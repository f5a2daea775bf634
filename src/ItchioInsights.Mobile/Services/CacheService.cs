/*
 * In-memory singleton that lets view models pass the selected game and category distributions
 * between pages; nothing is persisted.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;

namespace ItchioInsights.Services;

public class CacheService : ICacheService
{
    public Game? SelectedGame { get; set; }

    public CategoryDataPointCollections? CategoryDistributions { get; set; }
}
