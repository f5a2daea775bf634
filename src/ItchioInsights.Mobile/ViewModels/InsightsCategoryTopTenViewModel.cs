/*
 * Shows a top-ten leaderboard for the category held in the cache service. Setup loads the header
 * and every top-ten distribution from the cache. UpdateLeaderboard then picks one of them by index
 * into CurrentTopTenDistribution, which the view binds to. There are no commands.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Core.Extensions;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;

namespace ItchioInsights.ViewModels;

public class InsightsCategoryTopTenViewModel : BaseViewModel
{ 
    private string _header = "";
    /// <summary>
    /// Starts as an empty collection, so bindings have a non-null value before any index is chosen.
    /// </summary>
    private DataPointCollection _currentTopTenDistribution = new DataPointCollection();
    private ObservableCollection<DataPointCollection> _topTenDistributions = new ObservableCollection<DataPointCollection>();

    public InsightsCategoryTopTenViewModel(ISessionService sessionService, IAppNavigationService navigationService, 
        IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, 
        IBrowserService browserService) : base(sessionService, navigationService, analyticsService, 
        appRatingService, cacheService, browserService)
    {
    }

    public string Header
    {
        get => _header;
        set { _header = value; OnPropertyChanged(nameof(Header)); }
    }
    public ObservableCollection<DataPointCollection> TopTenDistributions
    {
        get => _topTenDistributions;
        set { _topTenDistributions = value; OnPropertyChanged(nameof(TopTenDistributions)); }
    }

    public DataPointCollection CurrentTopTenDistribution
    {
        get => _currentTopTenDistribution;
        set { _currentTopTenDistribution = value; OnPropertyChanged(nameof(CurrentTopTenDistribution)); }
    }
    
    public override Task Setup()
    {
        Header = _cache.CategoryDistributions.Header;
        // Builds a new collection on each Setup instead of refilling one in place; the setter
        // raises the change notification. CurrentTopTenDistribution is left as it was.
        TopTenDistributions = _cache.CategoryDistributions.TopTenDistributions.ToObservableCollection();
        return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
        return Task.CompletedTask;
    }

    public void UpdateLeaderboard(int index)
    {
        // Out-of-range indexes are ignored and the current entry stays. With three entries, -1 and
        // 3 do nothing, while 0 to 2 select one.
        if (index < 0 || index >= TopTenDistributions.Count)
            return;
        CurrentTopTenDistribution = TopTenDistributions[index];
    }
}
