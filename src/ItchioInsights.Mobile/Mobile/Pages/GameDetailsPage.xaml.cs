/*
 * MAUI page whose bindings come from the injected view model; each time it appears, it records an
 * analytics event and, if a game is selected, calls the view model's Setup to load data.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Interfaces;
using ItchioInsights.Metrics.Models;
using ItchioInsights.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.Charts;

namespace ItchioInsights.Mobile.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GameDetailsPage : ContentPage
{
    private readonly IAnalyticsService _analytics;
    private readonly GameDetailsViewModel _viewModel;
    private readonly ILogger<GameDetailsPage>? _logger;

    public GameDetailsPage(
        IAnalyticsService analyticsService,
        GameDetailsViewModel viewModel,
        ILogger<GameDetailsPage>? logger = null)
    {
        InitializeComponent();

        _analytics = analyticsService;
        // A null view model throws here, while the logger may be null because every log call uses
        // ?.
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        _logger = logger;

        BindingContext = _viewModel;

        _logger?.LogInformation($"GameDetailsPage instance of type {GetType()} created");
    }

    protected override void OnAppearing()
    {
        // OnAppearing fires on every appearance, including returns to this page, so the event is
        // recorded each time.
        _analytics.TrackEventAsync("PAGE_GAME_DETAILS");
        base.OnAppearing();
        _logger?.LogInformation("Navigated to GameDetailsPage");

        // Explicitly load data when the page appears
        if (_viewModel != null && _viewModel.SelectedGame != null)
        {
            // Setup runs on each appearance, but only once SelectedGame is set.
            _viewModel.Setup();
        }
    }
}
