/*
 * Sets up the Xamarin.Forms application. It holds app-wide constants for ads, licensing, sign-in
 * and metrics endpoints. It registers the Syncfusion license, builds the XAML resources, and shows
 * the Shell as the main page.
 */
using Syncfusion.Licensing;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ItchioInsights.Mobile.Services;

namespace ItchioInsights.Mobile
{
    public partial class App : Application
    {
        public const string VideoInterstitialAdTest = "ca-app-pub-3940256099942544/8691691433";
        public const string InterstitialAd = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        public const string SyncfusionLic = "YOUR_SYNCFUSION_LICENSE_KEY";
        public const string DefaultCoverImage = "colort";
        public const string AppCopyrightNotice = "© 2019-2022 Sample Developer";
        /// <summary>
        /// Asks for the profile:games and profile:me scopes with response_type=token, so the token
        /// is returned directly.
        /// </summary>
        public const string AuthUrl = "https://itch.io/user/oauth?client_id=YOUR_CLIENT_ID&scope=profile:games+profile:me&response_type=token&redirect_uri=urn:ietf:wg:oauth:2.0:oob";
        public const string PrivacyUrl = "https://www.google.com/privacy";
        public const string MetricsDownloadUrl = "https://insights-api.example/api/v1/metrics";
        public const string MetricsTimestampDownloadUrl = "https://insights-api.example/api/v1/metrics/timestamp";

        public App()
        {
            // Syncfusion expects its license to be registered before any of its controls exist, so
            // this runs ahead of InitializeComponent and the Shell.
            SyncfusionLicenseProvider.RegisterLicense(SyncfusionLic);
            InitializeComponent();
            MainPage = new AppShell();
        }

        protected override void OnStart()
        {
            // Analytics set up at launch; resuming does not repeat it.
            AppCenterAnalyticsManager.initialize();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
