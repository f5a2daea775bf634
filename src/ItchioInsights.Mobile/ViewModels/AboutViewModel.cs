using System.Windows.Input;
using ItchioInsights.Configuration;
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;

namespace ItchioInsights.ViewModels;

    public class AboutViewModel : BaseViewModel
    {
        private readonly IMetricsService _metrics;
        public AboutViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, IMetricsService metricsService, IBrowserService browserService) : base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
        {
            _metrics = metricsService;
        }

        public String AppVersion => AppInfo.VersionString;
        public String AppName => AppInfo.Name;
        /// <summary>
        /// The non-breaking space keeps the symbol and the years on one line.
        /// </summary>
        public String AppCopyright => "©\u00a02019-2024 Sample Author";

        public ICommand GoToPrivacy { get; private set; }

        private async void OnPrivacy()
        {
            await _browser.Open(AppConfiguration.PrivacyUrl);
        }

        #region Sign Out

        public ICommand DoLogout { get; private set; }

        private async void OnLogout()
        {
            await _analytics.TrackEventAsync("USER_ACTION_SIGN_OUT");
            // Nothing changes if the user picks No.
            var doLogout = await Shell.Current.DisplayAlert("Signing out", "Do you really want to sign out?", "Yes", "No");
            if (doLogout)
            {
                // The session stays stored and only the current marker is cleared. Stored metrics
                // are cleared as well, and SwapTo replaces the navigation stack so the back button
                // cannot return to this page.
                _session.DeactivateCurrentSession();
                _metrics.ClearMetrics();
                await _navigation.SwapTo<OnboardingPage>();
            }
        }

        #endregion

        #region Share

        public ICommand GoToShare { get; private set; }

        private async void OnShare()
        {
            await _analytics.TrackEventAsync("USER_ACTION_SHARE");
            await Share.Default.RequestAsync(new ShareTextRequest
            {
                Text = "Hey, I'm using " + AppInfo.Name, Subject = AppInfo.Name ?? "",
                Title = AppInfo.Name ?? ""
            });
        }

        #endregion

        #region Review

        public ICommand GoToReview { get; private set; }

        private async void OnReview()
        {
            await _analytics.TrackEventAsync("USER_ACTION_RATING");
            // The rating prompt is started on the UI thread and its task is not awaited, so the
            // command returns at once.
            Dispatcher.Dispatch(() => { _appRating.Show(); });
        }

        #endregion

        public override Task Setup()
        {
            return Task.CompletedTask;
        }

        protected override Task SetupCommands()
        {
            DoLogout = new Command(OnLogout);
            GoToShare = new Command(OnShare);
            GoToReview = new Command(OnReview);
            GoToPrivacy = new Command(OnPrivacy);
            return Task.CompletedTask;
        }
    }
