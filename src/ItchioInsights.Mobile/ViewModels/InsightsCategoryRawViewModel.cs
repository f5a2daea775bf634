/*
 * Shows the raw distributions for the category held in the cache service. Setup takes the
 * CategoryDistributions object from the cache and exposes its header. It copies the object's
 * RawDistributions into the bound collection. There are no commands.
 */
using System.Collections.ObjectModel;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;

namespace ItchioInsights.ViewModels;

public class InsightsCategoryRawViewModel : BaseViewModel
{
    private CategoryDataPointCollections _categoryDataPointCollections;
    private string _header = "";
    private ObservableCollection<DataPointCollection> _rawDistributions = new ObservableCollection<DataPointCollection>();

    public InsightsCategoryRawViewModel(ISessionService sessionService, IAppNavigationService navigationService, 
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

    public CategoryDataPointCollections CategoryDistributionsCollection
    {
        get => _categoryDataPointCollections;
        set { _categoryDataPointCollections = value; OnPropertyChanged(nameof(CategoryDistributionsCollection)); }
    }
    
    public ObservableCollection<DataPointCollection> RawDistributions
    {
        get => _rawDistributions; 
        set { _rawDistributions = value; OnPropertyChanged(nameof(RawDistributions)); }
    }

    public override Task Setup()
    {
        // Setup needs the cache's CategoryDistributions to already be set; the insights selection
        // and the other category view models read the same entry.
        CategoryDistributionsCollection = _cache.CategoryDistributions;
        Header = CategoryDistributionsCollection.Header;
        // Clearing first keeps repeated Setup calls from adding duplicates, and the bound
        // collection instance stays the same.
        RawDistributions.Clear();
        foreach (var item in CategoryDistributionsCollection.RawDistributions)
        {
            RawDistributions.Add(item);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// This view model has no commands.
    /// </summary>
    protected override Task SetupCommands()
    {
        return Task.CompletedTask;
    }
}
