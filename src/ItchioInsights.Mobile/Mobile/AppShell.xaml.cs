/*
 * Sets up the app's Shell: it registers named routes for six detail and insights pages, then
 * navigates to the SplashPage route as the first page.
 */
using ItchioInsights.Mobile.Pages;
using Xamarin.Forms;

namespace ItchioInsights.Mobile
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            RegisterRoutes();
            GoToFirstPageAsync();
        }

        private void RegisterRoutes()
        {
            // Each route is keyed by the page class name, so navigation elsewhere can pass
            // nameof(SomePage) to GoToAsync.
            Routing.RegisterRoute(nameof(GameDetailsPage), typeof(GameDetailsPage));
            Routing.RegisterRoute(nameof(InsightsCategoryPage), typeof(InsightsCategoryPage));
            Routing.RegisterRoute(nameof(InsightsSelectionPage), typeof(InsightsSelectionPage));
            Routing.RegisterRoute(nameof(InsightsCategoryRawPage), typeof(InsightsCategoryRawPage));
            Routing.RegisterRoute(nameof(InsightsCategoryBinaryPage), typeof(InsightsCategoryBinaryPage));
            Routing.RegisterRoute(nameof(InsightsCategoryTopTenPage), typeof(InsightsCategoryTopTenPage));
        }

        private void GoToFirstPageAsync()
        {
            // The "//" prefix makes this an absolute route, so it replaces the navigation stack
            // rather than pushing SplashPage onto it.
            GoToAsync("//SplashPage");
        }
    }
}
