/*
 * Shows top-ten leaderboards as tabs of a tab view, each tab matched by position to an entry of
 * the view model's TopTenDistributions. On appearing it logs a page event, awaits the view model's
 * setup, binds it and shows the first leaderboard. Each tab change then sets the page title and
 * leaderboard from the new tab index.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;
using Syncfusion.Maui.TabView;

namespace ItchioInsights.Mobile.Pages
{
    public partial class InsightsCategoryTopTenPage : ContentPage
    {
        private readonly IAnalyticsService _analytics;
        private readonly InsightsCategoryTopTenViewModel _viewModel;

        public InsightsCategoryTopTenPage(
            IAnalyticsService analyticsService,
            InsightsCategoryTopTenViewModel viewModel)
        {
            _analytics = analyticsService;
            _viewModel = viewModel;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            await _analytics.TrackEventAsync("PAGE_INSIGHTS_LEADERBOARD", null);
            base.OnAppearing();

            // Setup must finish first, because UpdateTitle reads TopTenDistributions right after,
            // and First() there needs at least one entry.
            await _viewModel.Setup();
            BindingContext = _viewModel;

            UpdateTitle();
            _viewModel.UpdateLeaderboard(0);
        }

        protected override bool OnBackButtonPressed()
        {
            Shell.Current.Navigation.PopAsync();
            // Returning true marks the press as handled once the page has been popped.
            return true;
        }

        private void TabView_SelectionChanged(object sender, TabSelectionChangedEventArgs e)
        {
            UpdateTitle();
            _viewModel.UpdateLeaderboard((int) e.NewIndex);
        }

        private void UpdateTitle()
        {
            double index = tabView.SelectedIndex;
            // Falls back to the first header, kept when no tab is selected or the index is -1.
            Title = _viewModel.TopTenDistributions.First().Header;

            foreach (SfTabItem item in tabView.Items)
            {
                if (item.IsSelected)
                {
                    if (index >= 0)
                    {
                        Title = _viewModel.TopTenDistributions[(int) index].Header;
                        return;
                    }
                }
            }
        }
    }
}
