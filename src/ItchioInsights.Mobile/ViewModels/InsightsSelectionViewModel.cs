/*
 * A menu of three insight views for the category held in the cache service. Setup shows the
 * category header and clears IsBusy. Each command pushes its page through the shared
 * PushPageAsync, and the target pages' view models read the same cache entry.
 */
using System.Windows.Input;
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;

namespace ItchioInsights.ViewModels;

public class InsightsSelectionViewModel : BaseViewModel
{
    private string _category = "";

    public InsightsSelectionViewModel(ISessionService sessionService, IAppNavigationService navigationService, 
        IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, 
        IBrowserService browserService) : base(sessionService, navigationService, analyticsService, 
        appRatingService, cacheService, browserService)
    {
    }

    public string Category
    {
        get => _category;
        set { _category = value; OnPropertyChanged(nameof(Category)); }
    }
    
    public ICommand GoToRawDistributionsPage { get; private set; }
    public ICommand GoToBinaryDistributionsPage { get; private set; }
    public ICommand GoToTopTenPage { get; private set; }

    private async void OnGoToRawDistributionsPage()
    { 
	    await PushPageAsync<InsightsCategoryRawPage>();
    }
    
    private async void OnGoToBinaryDistributionsPage()
    { 
	    await PushPageAsync<InsightsCategoryBinaryPage>();
    }
    
    private async void OnGoToTopTenPage()
    { 
	    await PushPageAsync<InsightsCategoryTopTenPage>();
    }
    
    public override Task Setup()
    {
	    IsBusy = false;
	    // Needs the cache's CategoryDistributions to already be set.
	    Category = _cache.CategoryDistributions.Header;
	    return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
	    GoToRawDistributionsPage = new Command(OnGoToRawDistributionsPage);
	    GoToBinaryDistributionsPage = new Command(OnGoToBinaryDistributionsPage);
	    GoToTopTenPage = new Command(OnGoToTopTenPage);
	    
	    return Task.CompletedTask;
    }
    
    private async Task PushPageAsync<T>() where T : ContentPage
    {
	    // A second tap while busy is ignored; IsBusy stays true until Setup runs again, so only
	    // one page is pushed per Setup.
	    if (IsBusy)
		    return;
	    
	    IsBusy = true;
	    await Task.Delay(100);
	    
	    // Navigation is by page type with no parameter, so the target page relies on the cache for
	    // its data.
	    await _navigation.GoTo<T>(null);
    }
}
