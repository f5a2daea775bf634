/*
 * Covers the screens before the Games list: the onboarding panels, the authorize page with its
 * browser step, and code login with its checks. Each test starts a new install through the
 * fixture, resetting the URLs first because other tests change them. Browser opens, alerts and
 * analytics errors are all printed, so the tests read them by capturing standard output.
 */
using ItchioInsights.Host;
using ItchioInsights.Interfaces;

namespace ItchioInsights.Tests;

public class SignInTests(StandIns standIns) : IClassFixture<StandIns>
{
    [Fact]
    public void Onboarding_shows_continue_on_the_last_panel_and_continue_goes_to_auth()
    {
        standIns.PointAppAtStandIns();
        var phone = standIns.NewPhone();

        var first = phone.Start();
        phone.Run("swipe");
        var last = phone.Run("swipe");

        Assert.Contains("[panel 1 of 3]", first);
        // CONTINUE stays hidden until the third panel.
        Assert.DoesNotContain("CONTINUE", first);
        Assert.Contains("[panel 3 of 3]", last);
        Assert.Contains("[button] CONTINUE", last);
        Assert.StartsWith("== AuthPage", phone.Run("tap CONTINUE"));
    }

    [Fact]
    public void Authorize_opens_the_oauth_page_then_login_and_a_browser_that_cannot_open_alerts()
    {
        standIns.PointAppAtStandIns();
        var phone = standIns.NewPhone();
        phone.Start();
        phone.Run("tap SKIP");

        string login = null;
        // Authorize opens the OAuth page in the browser and then moves to the login page to take
        // the code.
        var opened = StandIns.Printed(() => login = phone.Run("tap AUTHORIZE"));
        Assert.StartsWith("== LoginPage", login);
        Assert.Contains("[browser] opened https://itch.io/user/oauth?", opened);

        Assert.StartsWith("== AuthPage", phone.Run("tap BACK"));
        // With a browser that throws, Authorize stays on the auth page, alerts and logs the
        // exception message as an error; the printing browser is restored in finally so later
        // tests still open pages.
        Phone.SetEssential(typeof(Browser), "SetDefault", new NoBrowser());
        try
        {
            string auth = null;
            var failed = StandIns.Printed(() => auth = phone.Run("tap AUTHORIZE"));
            Assert.StartsWith("== AuthPage", auth);
            Assert.Contains("[alert] Authorization: Couldn't start the Itch.io Insights Authorization Flow.", failed);
            Assert.Contains("[analytics Error] no browser", failed);
        }
        finally
        {
            Phone.SetEssential(typeof(Browser), "SetDefault", new PrintingBrowser());
        }
        // The code page can also be reached directly, without the browser step.
        Assert.StartsWith("== LoginPage", phone.Run("tap I already have a Code"));
    }

    [Fact]
    public void Login_alerts_a_bad_token_and_offline_and_opens_games_for_a_good_token()
    {
        standIns.PointAppAtStandIns();
        var phone = standIns.NewPhone();
        phone.Start();
        phone.Run("tap SKIP");

        phone.Run("tap I already have a Code");
        Assert.StartsWith("== AuthPage", phone.Run("tap BACK"));
        var empty = phone.Run("tap I already have a Code");
        // CONTINUE appears only once something has been typed.
        Assert.DoesNotContain("CONTINUE", empty);
        Assert.Contains("[button] CONTINUE", phone.Run("type nope"));
        Assert.Contains("[alert] Error: Invalid Authorization Token.", StandIns.Printed(() => phone.Run("tap CONTINUE")));
        phone.Run("type alice-key");
        // Going offline gives its own alert even with a valid token; the token stays typed, so
        // turning the network back on and tapping again signs in.
        phone.Run("network off");
        Assert.Contains("[alert] Error: You're offline.", StandIns.Printed(() => phone.Run("tap CONTINUE")));
        phone.Run("network on");
        var games = phone.Run("tap CONTINUE");

        Assert.StartsWith("== GamesPage", games);
        Assert.Contains("alice", games);
    }

    [Fact]
    public void Login_with_the_token_of_a_stored_session_activates_it_without_calling_the_api()
    {
        var phone = standIns.SignedIn("alice-key");
        var sessions = phone.Shell.Handler.MauiContext.Services.GetRequiredService<ISessionService>();
        // Deactivation runs on the phone's UI thread.
        phone.Ui.Invoke(() => sessions.DeactivateCurrentSession());
        // With the API URL pointed away from the API server, reaching Games shows the stored
        // session was activated without any API call.
        Environment.SetEnvironmentVariable("ITCHIO_API_URL", "http://127.0.0.1:9/api");
        try
        {
            var restarted = new Phone(phone.PreferencesFile);
            restarted.Start();
            var games = StandIns.SignIn(restarted, "alice-key");

            Assert.StartsWith("== GamesPage", games);
            Assert.Contains("#1001", games);
        }
        finally
        {
            standIns.PointAppAtStandIns();
        }
    }

    /// <summary>
    /// A browser that always throws, used to drive the failed-authorization path.
    /// </summary>
    sealed class NoBrowser : IBrowser
    {
        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) =>
            throw new InvalidOperationException("no browser");
    }
}
