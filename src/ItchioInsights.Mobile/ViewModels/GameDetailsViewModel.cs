/*
 * Shows one game's details. Setup reads the game chosen elsewhere from the cache service and finds
 * its snapshot history in the current session. It totals the game's earnings and packs all of this
 * into one GameDetails object for the view. SelectedGame reads and writes through the cache, so it
 * shares that value with whoever stored it. The two commands pop back to the previous page or open
 * the game's URL in the browser.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;
using System.Windows.Input;

namespace ItchioInsights.ViewModels;

public class GameDetailsViewModel : BaseViewModel
{
    private bool _isLoaded = false;
    private GameDetails _gameDetails;

	public GameDetailsViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, 
        IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) : 
        base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
	{
	}

    public bool IsLoaded
    {
        get => _isLoaded;
        set { _isLoaded = value; OnPropertyChanged(nameof(IsLoaded)); }
    }

    public GameDetails GameDetails
    {
        get => _gameDetails;
        set { _gameDetails = value; OnPropertyChanged(nameof(GameDetails)); }
    }

    public Game SelectedGame
    {
        get => _cache.SelectedGame;
        set { _cache.SelectedGame = value; OnPropertyChanged(nameof(SelectedGame)); }
    }

    public ICommand GoToGamesPage { get; set; }
    public ICommand GoToGameWebsite { get; set; }
    
    public override Task Setup()
    {
        string sessionId = _session.GetCurrentSessionId();
        var session = _session.GetSession(sessionId);
        
        Game game = _cache.SelectedGame;

        // Expects a snapshot list for this game id to already be in the session; GamesViewModel's
        // snapshot generation adds one for each refreshed game.
        var snapshots = session.GameSnapshots[game.Id.ToString()];
        
        // Sum up GameEarnings into a single total.
        GameEarnings[] gameEarnings = game.Earnings;
        int gameEarningsTotal = 0;

        // Null or empty earnings become an empty array that is written back to the game, so Sum
        // returns 0 and later readers of game.Earnings get a non-null array.
        if (gameEarnings == null || gameEarnings.Length == 0)
        {
	        gameEarnings = Array.Empty<GameEarnings>();
	        
	        game.Earnings = gameEarnings;
        }
        
        // Amounts 150 and 250 give a total of 400.
        gameEarningsTotal = gameEarnings.Sum(b => b.Amount);

        // Build out base view model data.
        GameDetails = new GameDetails()
        {
	        Game = game,
	        Snapshots = new System.Collections.ObjectModel.ObservableCollection<GameSnapshot>(snapshots),
	        GameEarningsTotal = gameEarningsTotal,
	        ComputedCoverImage = string.IsNullOrWhiteSpace(game.CoverUrl) ? "img_logo_colored" : game.CoverUrl
        };
        // Title is read back from GameDetails, so it must be set after GameDetails is built.
        Title = GameDetails.Game.Title;
        
        // Set last, so anything bound to IsLoaded changes only after GameDetails and Title are
        // filled.
        IsLoaded = true;
        return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
        GoToGamesPage = new Command(OnGoToGamesPagePressed);
        GoToGameWebsite = new Command(OnGoToGameWebsitePressed);
        
        return Task.CompletedTask;
    }

    private async void OnGoToGamesPagePressed()
    {
        await _navigation.PopAsync();
    }

    private async void OnGoToGameWebsitePressed()
    {
        await _browser.Open(GameDetails.Game.Url);
    }
}
