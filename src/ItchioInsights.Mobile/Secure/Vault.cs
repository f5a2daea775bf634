/*
 * Groups constant keys for Sentry error reporting and Syncfusion licensing, one nested class per
 * service.
 */
namespace ItchioInsights.Secure;

internal static class Vault
{
    public static class Sentry
    {
        public const string Dsn = "YOUR_SENTRY_DSN";
    }

    public static class Syncfusion
    {
        public const string LicenseKey = "YOUR_SYNCFUSION_LICENSE_KEY";
    }
}
