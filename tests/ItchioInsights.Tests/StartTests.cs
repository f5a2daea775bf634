/*
 * Checks the start screen: a new install opens onboarding, and after sign-in a new phone on the
 * same preferences file goes straight to Games for the stored session.
 */
using ItchioInsights.Host;

namespace ItchioInsights.Tests;

public class StartTests(StandIns standIns) : IClassFixture<StandIns>
{
    [Fact]
    public void Without_a_session_the_app_opens_onboarding_and_after_signing_in_a_restart_opens_games()
    {
        standIns.PointAppAtStandIns();
        var phone = new Phone(standIns.PreferencesFile);

        Assert.StartsWith("== OnboardingPage", phone.Start());
        Assert.StartsWith("== GamesPage", StandIns.SignIn(phone, "alice-key"));

        var restarted = new Phone(standIns.PreferencesFile).Start();

        Assert.StartsWith("== GamesPage", restarted);
        Assert.Contains("#1001", restarted);
    }
}
