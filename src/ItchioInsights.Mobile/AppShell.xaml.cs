/*
 * Serves as the app's shell. When it appears, it registers relative routes for the game-details
 * and insights pages, then looks up the current session and swaps to onboarding or the games page.
 * The navigation and session services arrive through the constructor and are kept in fields for
 * these steps.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;
using Serilog;

namespace ItchioInsights
{
    public partial class AppShell : Shell
    {
        private readonly IAppNavigationService _navigation;
        private readonly ISessionService _session;

        public AppShell(IAppNavigationService navigationService, ISessionService sessionService)
        {
            _navigation = navigationService;
            _session = sessionService;

            InitializeComponent();
        }

        private void RegisterRoutes()
        {
            _navigation.RegisterRelativeRoute<GameDetailsPage>();
            _navigation.RegisterRelativeRoute<InsightsSelectionPage>();
            _navigation.RegisterRelativeRoute<InsightsCategoryRawPage>();
            _navigation.RegisterRelativeRoute<InsightsCategoryBinaryPage>();
            _navigation.RegisterRelativeRoute<InsightsCategoryTopTenPage>();
            _navigation.RegisterRelativeRoute<InsightsPage>();
        }

        /// <summary>
        /// Uses the stored current session id to fetch its session; a null result means there is no
        /// session to resume.
        /// </summary>
        private void NavigateToFirstPage()
        {
            var sessionId = _session.GetCurrentSessionId();

            var session = _session.GetSession(sessionId);

            if (session == null)
            {
                // Blocks OnAppearing until the swap task finishes; ConfigureAwait(false) keeps
                // that wait from resuming on the captured UI context.
                _navigation.SwapTo<OnboardingPage>(null).ConfigureAwait(false).GetAwaiter().GetResult();
            }
            else
            {
                _navigation.SwapTo<GamesPage>(null).ConfigureAwait(false).GetAwaiter().GetResult();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Routes are registered before the first swap, so they are in place when that first
            // page opens.
            RegisterRoutes();
            NavigateToFirstPage();
        }
    }
}
