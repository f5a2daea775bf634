/*
 * Drives the About page of a signed-in phone through its share, review and privacy actions and
 * captures what they print, then signs out twice, refused first and accepted second. It checks
 * that a refusal keeps the session and the stored metrics, and that acceptance clears both and
 * returns to onboarding. It also checks that a fresh phone on the same preferences file starts at
 * onboarding.
 */
using ItchioInsights.Interfaces;

namespace ItchioInsights.Tests;

public class AboutTests(StandIns standIns) : IClassFixture<StandIns>
{
    const string MetricsKey = "Keys/Dev/Nordadex/ItchioInsights/Metrics";

    [Fact]
    public void About_shows_the_app_shares_reviews_opens_privacy_and_signs_out_only_on_yes()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("tap InsightsPage");
        var services = phone.Shell.Handler.MauiContext.Services;
        var sessions = services.GetRequiredService<ISessionService>();
        var storage = services.GetRequiredService<IStorageService>();

        var about = phone.Run("tap AboutPage");
        var printed = StandIns.Printed(() =>
        {
            phone.Run("tap Share");
            phone.Run("tap Review itch.io Insights");
            phone.Run("tap Privacy Policy");
        });
        // The answer is set before the tap that raises the confirmation, so this Sign Out is
        // refused.
        phone.Run("answer no");
        var kept = phone.Run("tap Sign Out");

        Assert.StartsWith("== AboutPage", about);
        Assert.Contains("Itch.io Insights", about);
        Assert.Contains("1.0.0", about);
        Assert.Contains("2019-2024", about);
        Assert.Contains("[share] Itch.io Insights: Hey, I'm using Itch.io Insights", printed);
        Assert.Contains("[store] in-app rating requested", printed);
        Assert.Contains("[browser] opened https://www.google.com/privacy", printed);
        Assert.StartsWith("== AboutPage", kept);
        Assert.Equal("alice-key", sessions.GetCurrentSessionId());
        Assert.True(storage.Contains(MetricsKey));

        phone.Run("answer yes");
        Assert.StartsWith("== OnboardingPage", phone.Run("tap Sign Out"));
        Assert.Empty(sessions.GetCurrentSessionId());
        Assert.False(storage.Contains(MetricsKey));

        // A new phone on the same preferences file shows that the sign-out outlived the app.
        var restarted = new Host.Phone(phone.PreferencesFile);
        Assert.StartsWith("== OnboardingPage", restarted.Start());
        Assert.StartsWith("== GamesPage", StandIns.SignIn(restarted, "alice-key"));
    }
}
