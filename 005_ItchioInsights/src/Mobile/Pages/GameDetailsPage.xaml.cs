using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Metrics.Collector;
using ItchioInsights.Metrics.Models;
using ItchioInsights.Mobile.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.Charts;

namespace ItchioInsights.Mobile.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GameDetailsPage : ContentPage
{
    private readonly GameDetailsViewModel _viewModel;
    private readonly MetricsCollectorService? _metricsCollector;
    private readonly ILogger<GameDetailsPage>? _logger;

    // Store for the currently selected period
    private AnalyticsSummaryPeriod _currentPeriod = AnalyticsSummaryPeriod.AllTime;

    public GameDetailsPage(
        GameDetailsViewModel viewModel,
        MetricsCollectorService? metricsCollector = null,
        ILogger<GameDetailsPage>? logger = null)
    {
        InitializeComponent();

        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        _metricsCollector = metricsCollector;
        _logger = logger;

        BindingContext = _viewModel;

        _logger?.LogInformation($"GameDetailsPage instance of type {GetType()} created");
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        _logger?.LogInformation($"Navigated to GameDetailsPage");

        // Explicitly load data when the page appears
        if (_viewModel != null && _viewModel.SelectedGame != null)
        {
            _viewModel.LoadStatsCommand.Execute(null);
        }
    }
}
