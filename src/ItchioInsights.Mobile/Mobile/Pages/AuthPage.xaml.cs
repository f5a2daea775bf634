/*
 * Tracks a page-view analytics event each time the page appears, then has the injected auth view
 * model set itself up before binding to it.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;
using Microsoft.Maui.Controls;

namespace ItchioInsights.Mobile.Pages;

public partial class AuthPage : ContentPage
{
	private readonly IAnalyticsService _analytics;

	private readonly AuthViewModel _viewModel;

	public AuthPage(IAnalyticsService analyticsService, AuthViewModel authViewModel)
	{
		this._analytics = analyticsService;
		this._viewModel = authViewModel;
		this.InitializeComponent();
	}

	protected override async void OnAppearing()
	{
		await this._analytics.TrackEventAsync("PAGE_AUTH", null);
		base.OnAppearing();
		await this._viewModel.Setup();
		// The binding context is assigned only after Setup completes, so bindings first read the
		// prepared state.
		this.BindingContext = this._viewModel;
	}
}
