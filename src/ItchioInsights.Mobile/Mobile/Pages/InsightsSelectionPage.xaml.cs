/*
 * Shows an injected view model on a MAUI page. Each time the page appears, it logs an analytics
 * event, waits for the view model's setup, then binds to it. Back presses go through the
 * navigation service.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;

namespace ItchioInsights.Mobile.Pages;
public partial class InsightsSelectionPage : ContentPage
{
    private readonly IAnalyticsService _analytics;
    private readonly IAppNavigationService _navigation;
    private readonly InsightsSelectionViewModel _viewModel;

    public InsightsSelectionPage(
        IAnalyticsService analyticsService,
        IAppNavigationService navigationService,
        InsightsSelectionViewModel viewModel
        )
    {
        _analytics = analyticsService;
        _navigation = navigationService;
        _viewModel = viewModel;

        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        _navigation.PopAsync();
        // Returning true marks the press handled, so the platform does not also pop the page.
        return true;
    }

    protected override async void OnAppearing()
    {
        await _analytics.TrackEventAsync("PAGE_INSIGHTS_SELECTOR", null);
        base.OnAppearing();

        await _viewModel.Setup();
        // Bound only after Setup finishes, so bindings first see the prepared state.
        BindingContext = _viewModel;
    }
}
