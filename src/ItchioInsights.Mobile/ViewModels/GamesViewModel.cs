/*
 * Lists the signed-in user's games and records their stats over time. Setup fills the user name,
 * id and avatar from the cached session. The refresh command fetches the games with a Client built
 * from the session id, replaces Games, adds snapshots to the session's per-game history and saves
 * the session, then reruns Setup. Tapping a game stores it in the cache service and navigates to
 * GameDetailsPage, which reads it back from there. IsBusy blocks repeat taps until Setup clears
 * it.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Dev.Nordadex.Itchio.Models;
using Dev.Nordadex.Itchio;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;
using ItchioInsights.Mobile.Pages;
using Microsoft.Maui.Networking;

namespace ItchioInsights.ViewModels;

public class GamesViewModel : BaseViewModel
{ 
    private bool _isRefreshing = false;
    private string _userId = "";
    private string _username = "";
    private string _userAvatar = "";
    private ObservableCollection<Game> _games = new ObservableCollection<Game>();
    
    public string UserId
    {
        get => _userId;
        set { _userId = value; OnPropertyChanged(nameof(UserId)); }
    }
    
    public string Username
    {
        get => _username;
        set { _username = value; OnPropertyChanged(nameof(Username)); }
    }
    
    public string UserAvatar
    {
        get => _userAvatar;
        set { _userAvatar = value; OnPropertyChanged(nameof(UserAvatar)); }
    }
    
    public bool IsRefreshing
    {
        get => _isRefreshing;
        set { _isRefreshing = value; OnPropertyChanged(nameof(IsRefreshing)); }
    }

    public ObservableCollection<Game> Games
    {
        get => _games;
        set { _games = value; OnPropertyChanged(nameof(Games)); }
    }

    public GamesPage gamesPage { get; set; }
    
    public ICommand GameTappedCommand { get; private set; }
    public ICommand RefreshCommand { get; private set; }
    public ICommand GoToUserWebPage { get; private set; }
    
    public GamesViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, 
        IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) : 
        base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
    {
    }
    
    private async void OnGoToUserPage()
    {
	    await _analytics.TrackEventAsync("USER_ACTION_PROFILE", null);
	    await _browser.Open(buildUserWebPageUrl());
    }

    async void OnGameTapped(object obj)
    {
	    // Null taps and taps while busy are ignored; IsBusy stays true until Setup runs again.
	    if (obj == null || IsBusy)
		    return;

	    IsBusy = true;
	    await Task.Delay(100);

	    var selectedGame = obj as Game;
	    
	    // Navigation passes no parameter, so the cache is how GameDetailsViewModel learns which
	    // game was picked.
	    _cache.SelectedGame = selectedGame;
	    await _navigation.GoTo<GameDetailsPage>(null);
    }

    private async void OnRefresh()
    {
	    // Refresh the user's games.
	    string sessionId = _session.GetCurrentSessionId();
	    var session = _session.GetSession(sessionId);
	    // A new Client is built with the session id on each refresh.
	    var response = await new Client(sessionId).getUserGames();
	    
	    // On successful response, update the GamesDTO maintained by the session.
	    if (response.Success)
	    {
		    // Update the current games list.
		    foreach (Game game in response.Value.Games)
		    {
			    // Blank cover URLs are replaced with the "img_logo_colored" image name, so every
			    // listed game has an image source.
			    game.CoverUrl = string.IsNullOrWhiteSpace(game.CoverUrl) ? "img_logo_colored" : game.CoverUrl;
		    }
		    // The collection is cleared and refilled in place, so the bound instance stays the
		    // same and the view gets item change notifications.
		    Games.Clear();
		    foreach (Game game in response.Value.Games)
		    {
			    Games.Add(game);
		    }
		    
		    // Generate snapshots of the Games.
		    generateSnapshots(Games);
	    }

	    // Cleared whether or not the request succeeded, which ends the refresh indicator; Setup
	    // then reloads the user fields and clears IsBusy.
	    IsRefreshing = false;
	    await Setup();

	    // The offline warning appears after the refresh attempt, and only when there is no
	    // internet access.
	    if (Connectivity.NetworkAccess != NetworkAccess.Internet)
	    {
		    await Shell.Current?.DisplayAlert("Warning", "You are offline.", "OK");
	    }
    }
    
    public override Task Setup()
    {
	    // Get cached session values.
	    string sessionId = _session.GetCurrentSessionId();
	    var session = _session.GetSession(sessionId);

	    // Update data source.
        Username = session?.User.Info.UserName ?? string.Empty;
        UserId = session?.User.Info.Id.ToString() ?? string.Empty;
        UserAvatar = session?.User.Info.CoverUrl ?? "img_logo_colored";
        
        // Configure defaults.
        IsBusy = false;
        
        return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
	    GoToUserWebPage = new Command(OnGoToUserPage);
	    GameTappedCommand = new Command(OnGameTapped);
	    RefreshCommand = new Command(OnRefresh);

	    return Task.CompletedTask;
    }
    

    private string buildUserWebPageUrl()
    {
	    string sessionId = _session.GetCurrentSessionId();
	    var session = _session.GetSession(sessionId);
	    
	    // Returns an empty string when there is no session.
	    if (session == null)
		    return string.Empty;
	    
	    return session.User.Info.Url;
    }

    private void generateSnapshots(ObservableCollection<Game> games)
    {
	    string sessionId = _session.GetCurrentSessionId();
	    var session = _session.GetSession(sessionId);
	    
	    // Generate snapshot of Games to UserSession.GameSnapshots.
	    foreach (Game game in games)
	    {
		    var gameId = game.Id.ToString();
		    // A game's first refresh creates an empty history list, which the first-snapshot rule
		    // below then fills.
		    if (!session.GameSnapshots.ContainsKey(gameId))
			    session.GameSnapshots.Add(gameId, new List<GameSnapshot>());
		    
		    var snapshots = session.GameSnapshots[gameId];
		    GameSnapshot newGameSnapshot = new GameSnapshot()
		    {
			    Views = game.ViewsCount, Downloads = game.DownloadsCount,
			    Purchases = game.PurchasesCount, Timestamp = DateTime.Now
		    };

		    if (snapshots == null)
			    snapshots = new List<GameSnapshot>();

		    // A snapshot is added when the history is empty, when views, downloads or purchases
		    // differ from the last entry, or when more than a day has passed since it. With the
		    // last entry at 10:00 Monday showing 50 views, a refresh at 09:00 Tuesday with 50
		    // views adds nothing, but one at 10:01 Tuesday adds a snapshot.
		    bool isFirstSnapshot = snapshots.Count == 0;
		    bool countsChanged = snapshots.Count > 0 &&
		                         (newGameSnapshot.Views != snapshots.Last().Views || 
		                          newGameSnapshot.Downloads != snapshots.Last().Downloads ||
		                          newGameSnapshot.Purchases != snapshots.Last().Purchases);
		    bool dayPassed = snapshots.Count > 0 &&
		         snapshots.Last().Timestamp + TimeSpan.FromDays(1) < newGameSnapshot.Timestamp;
		    
		    if (isFirstSnapshot || countsChanged || dayPassed)
			    snapshots.Add(newGameSnapshot);

		    session.GameSnapshots[gameId] = snapshots;
		    // Saves once for each game in the loop.
		    _session.SaveCurrentSession();
	    }
    }
}
