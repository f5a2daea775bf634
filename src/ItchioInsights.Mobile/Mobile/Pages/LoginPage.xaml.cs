/*
 * Login screen that receives its analytics service and view model by constructor injection, and
 * each time it appears records a page event, runs the view model's setup, then binds to it.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;
using Microsoft.Maui.Controls;

namespace ItchioInsights.Mobile.Pages {
    public partial class LoginPage : ContentPage {
        private readonly IAnalyticsService _analytics;
        private readonly LoginViewModel _viewModel;

        public LoginPage(
            IAnalyticsService analyticsService,
            LoginViewModel viewModel) {
            _analytics = analyticsService;
            _viewModel = viewModel;
            InitializeComponent();
        }

        protected override async void OnAppearing() {
            await _analytics.TrackEventAsync("PAGE_LOGIN");

            base.OnAppearing();
            await _viewModel.Setup();

            // The binding is assigned only after Setup finishes, so the page's bindings first read
            // the view model in its set-up state.
            BindingContext = _viewModel;
        }
    }
}
