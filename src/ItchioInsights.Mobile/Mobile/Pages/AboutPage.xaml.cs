/*
 * Displays the About screen, logging a page-view analytics event and preparing the injected view
 * model each time the page appears.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;

namespace ItchioInsights.Mobile.Pages;

public partial class AboutPage : ContentPage
{
    private readonly IAnalyticsService _analytics;
    private readonly AboutViewModel _viewModel;

    public AboutPage(IAnalyticsService analyticsService, AboutViewModel aboutViewModel)
    {
        _analytics = analyticsService;
        _viewModel = aboutViewModel;

        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        await _analytics.TrackEventAsync("PAGE_ABOUT");
        base.OnAppearing();

        await _viewModel.Setup();

        // The binding is set only after Setup finishes, so the page's bindings first resolve
        // against an already-prepared view model.
        BindingContext = _viewModel;
    }
}
