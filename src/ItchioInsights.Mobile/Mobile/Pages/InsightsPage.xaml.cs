/*
 * Logs a page-view event each time the page appears, then awaits setup of the injected view model
 * and binds to it.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;
using Microsoft.Maui.Controls;

namespace ItchioInsights.Mobile.Pages;

public partial class InsightsPage : ContentPage
{
    private readonly IAnalyticsService _analytics;
    private readonly InsightsViewModel _viewModel;

    public InsightsPage(IAnalyticsService analyticsService, InsightsViewModel viewModel)
    {
        _analytics = analyticsService;
        _viewModel = viewModel;
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        await _analytics.TrackEventAsync("PAGE_INSIGHTS", null);
        base.OnAppearing();
        
        await _viewModel.Setup();
        // Assigned only after Setup's await returns, so the controls bind to the view model after
        // its setup has run.
        BindingContext = _viewModel;
    }
}
