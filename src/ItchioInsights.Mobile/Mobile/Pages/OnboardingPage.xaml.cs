/*
 * Records an analytics event each time the page appears, then prepares the view model before
 * binding it, and returns the carousel to its first item.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;

namespace ItchioInsights.Mobile.Pages;

public partial class OnboardingPage : ContentPage
{
    readonly IAnalyticsService _analytics;
    readonly OnboardingViewModel _viewModel;

    public OnboardingPage(IAnalyticsService analyticsService, OnboardingViewModel viewModel)
    {
        _analytics = analyticsService;
        _viewModel = viewModel;
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        await _analytics.TrackEventAsync("PAGE_ONBOARDING");
        base.OnAppearing();
        // Setup is awaited before the binding is set, so the bindings first read the prepared
        // state.
        await _viewModel.Setup();
        BindingContext = _viewModel;

        // Index 0 is the first item, and -1 is the ungrouped group index.
        viewCarousel.ScrollTo(0, -1, animate: true);
    }
}
