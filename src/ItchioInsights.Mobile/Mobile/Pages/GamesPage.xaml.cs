namespace ItchioInsights.Mobile.Pages;

using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

/// <summary>
/// A page to display the user's itch.io games.
/// </summary>
public partial class GamesPage : ContentPage {
  private readonly IAnalyticsService _analytics;

  private readonly GamesViewModel _viewModel;

  /// <summary>
  /// Initializes a new instance of the <see cref="GamesPage"/> class.
  /// </summary>
  public GamesPage(IAnalyticsService analyticsService, GamesViewModel gamesViewModel) {
    _analytics = analyticsService;
    _viewModel = gamesViewModel;

    this.InitializeComponent();
    colGames.ItemTemplate = new DataTemplate(new GameItemTemplate().LoadDataTemplate);
    colGames.EmptyViewTemplate = new DataTemplate(LoadEmptyViewTemplate);
  }

  /// <summary>
  /// Runs each time the page appears, so the page-view event and Setup repeat.
  /// </summary>
  protected override async void OnAppearing() {
    await this._analytics.TrackEventAsync("PAGE_GAMES", null);
    base.OnAppearing();
    await this._viewModel.Setup();
    // Assigned only after Setup completes, so bindings first read the loaded games rather than an
    // empty model.
    this.BindingContext = this._viewModel;
  }
}
