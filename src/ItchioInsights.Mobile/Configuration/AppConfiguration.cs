namespace ItchioInsights.Configuration
{
    public class AppConfiguration
    {
        // Default number of minutes to wait before showing an ad
        public const int AdCooldownMinutes = 30;
        public const string DefaultCoverImage = "img_logo_colored";
        public const string AppCopyrightNotice = "© 2019-2024 Example Developer";

        // Auth URL from Itchio. No need to vault this
        // it is basically public information
        public const string AuthUrl =
            @"https://itch.io/user/oauth?client_id=YOUR_CLIENT_ID&scope=profile:games+profile:me&response_type=token&redirect_uri=urn:ietf:wg:oauth:2.0:oob";


        public const string PrivacyUrl = @"https://www.google.com/privacy";

        // Absolute URLs; ITCHIO_INSIGHTS_METRICS_URL points them at another server (the stand-in in stubs/).
        public static string MetricsApiUrl =>
            System.Environment.GetEnvironmentVariable("ITCHIO_INSIGHTS_METRICS_URL") ?? "https://metrics.example";
        public static string MetricsDownloadUrl => MetricsApiUrl + "/api/v1/metrics/download";
        public static string MetricsTimestampDownloadUrl => MetricsApiUrl + "/api/v1/metrics/timestamp";

        public const string BuildConfiguration = "RELEASE";
    }
}
