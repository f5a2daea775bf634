/*
 * Base class for the app's view models: it keeps the six injected services in protected fields for
 * subclasses, raises change notifications for IsBusy and Title, and calls SetupCommands from its
 * constructor. Because of that call, a subclass's SetupCommands override runs before the
 * subclass's own constructor body. Setup is a separate abstract step that callers invoke to load
 * data.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile;

namespace ItchioInsights.ViewModels;

public abstract class BaseViewModel : BindableObject
{ 
    private bool _isBusy;
    private string _title = string.Empty;

	protected ISessionService _session;
	protected IAppNavigationService _navigation;
    protected IAnalyticsService _analytics;
    protected IAppRatingService _appRating;
    protected ICacheService _cache;
    protected IBrowserService _browser;
	
    public BaseViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, 
        IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService)
    {
	    _session = sessionService;
	    _navigation = navigationService;
        _analytics = analyticsService;
        _appRating = appRatingService;
        _cache = cacheService;
        _browser = browserService;
        
        // The returned Task is discarded, so overrides must assign their commands before
        // returning.
        SetupCommands();
    }

    public bool IsBusy
    {
        get => _isBusy;
        set 
        {
            _isBusy = value;
            OnPropertyChanged(nameof(IsBusy));
        }
    }

    public string Title
    {
        get => _title;
        set 
        { 
            _title = value; 
            OnPropertyChanged(nameof(Title)); 
        }
    }

    public abstract Task Setup();
    protected abstract Task SetupCommands();
}
