/*
 * Splash screen page that logs a view event on appearing, awaits the view model's setup, then
 * binds it.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;

namespace ItchioInsights.Mobile.Pages;

public partial class SplashPage : ContentPage
{
	private readonly IAnalyticsService _analytics;
	private readonly SplashViewModel _viewModel;
	
	public SplashPage(IAnalyticsService analyticsService, SplashViewModel viewModel)
	{
		_analytics = analyticsService;
		_viewModel = viewModel;

        InitializeComponent();
	}

	protected override async void OnAppearing()
	{
		await _analytics.TrackEventAsync("PAGE_SPLASH");
		base.OnAppearing();

		await _viewModel.Setup();
		// Assigned only after Setup completes, so bindings read the prepared state.
		BindingContext = _viewModel;
	}
}
