/*
 * Shows the yes/no style distributions for the category held in the cache service. Setup takes the
 * CategoryDistributions object from the cache and exposes its header. It copies the object's
 * BinaryDistributions into the bound collection. There are no commands.
 */
using System.Collections.ObjectModel;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;

namespace ItchioInsights.ViewModels;

public class InsightsCategoryBinaryViewModel : BaseViewModel
{ 
    private CategoryDataPointCollections _categoryDataPointCollections;
    private string _header = "";
    private ObservableCollection<DataPointCollection> _binaryDistributions = new ObservableCollection<DataPointCollection>();

    public InsightsCategoryBinaryViewModel(ISessionService sessionService, IAppNavigationService navigationService, 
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
    public ObservableCollection<DataPointCollection> BinaryDistributions
    {
        get => _binaryDistributions; 
        set { _binaryDistributions = value; OnPropertyChanged(nameof(BinaryDistributions)); }
    }

    public override Task Setup()
    {
        // Setup needs the cache's CategoryDistributions to already be set; the other insight view
        // models read the same cache entry.
        CategoryDistributionsCollection = _cache.CategoryDistributions;
        Header = CategoryDistributionsCollection.Header;
        // Clearing first keeps repeated Setup calls from adding duplicates, and the bound
        // collection instance stays the same.
        BinaryDistributions.Clear();
        foreach (var item in CategoryDistributionsCollection.BinaryDistributions)
        {
            BinaryDistributions.Add(item);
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
