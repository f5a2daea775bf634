/*
 * Drives the signed-in app through its Games list and a game's details page with text commands,
 * and checks the printed screens. Each test signs a new install in through the shared StandIns
 * fixture, whose API server reads the accounts file. Pulling to refresh is what loads the list.
 * Snapshot history, offline handling and analytics output are checked along the way. The snapshot
 * test edits the shared accounts file and puts it back in a finally block, so later tests in the
 * class see the original counts.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.Models;

namespace ItchioInsights.Tests;

public class GamesTests(StandIns standIns) : IClassFixture<StandIns>
{
    [Fact]
    public void Games_shows_the_user_an_empty_list_until_a_refresh_loads_the_games_with_default_covers()
    {
        var phone = standIns.SignedIn("alice-key");

        var before = phone.Run("show");
        var loaded = phone.Run("pull");
        // Opening a page in the browser is only printed to standard output, so the tap runs under
        // Printed to capture it; tapping the avatar opens the user's profile page.
        var profile = StandIns.Printed(() => phone.Run("tap https://img.itch.zone/avatars/alice.png"));

        Assert.Contains("alice", before);
        Assert.Contains("#1001", before);
        Assert.Contains("Pull To Refresh", before);
        Assert.Contains("1. [image] https://img.itch.zone/covers/moon-garden.png | Moon Garden | game", loaded);
        // A game without a cover of its own is shown with the app's default logo image, as this
        // assets entry expects.
        Assert.Contains("2. [image] img_logo_colored | Pixel Forest Tiles | assets", loaded);
        Assert.Contains("3. [image] https://img.itch.zone/covers/night-train.png | Night Train | game", loaded);
        // The refresh hint is shown only while the list is empty.
        Assert.DoesNotContain("Pull To Refresh", loaded);
        Assert.Contains("[browser] opened https://alice.itch.io/", profile);
    }

    [Fact]
    public void A_tapped_game_shows_its_own_details_and_web_page_and_back_returns_to_games()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("pull");

        var moonGarden = phone.Run("item 1");
        var website = StandIns.Printed(() => phone.Run("tap OPEN WEB PAGE"));
        // BACK leaves the details page for the Games list, and the next item tap shows that the
        // details page is rebuilt for the newly chosen game instead of keeping the first one's
        // data.
        var games = phone.Run("tap BACK");
        var pixelForest = phone.Run("item 2");

        Assert.StartsWith("== GameDetailsPage: Moon Garden ==", moonGarden);
        Assert.Contains("[image] https://img.itch.zone/covers/moon-garden.png", moonGarden);
        Assert.Contains("Windows | macOS | Linux", moonGarden);
        Assert.Contains("Views: 2100", moonGarden);
        Assert.Contains("Earnings: 4500", moonGarden);
        Assert.Contains("USD | 3600", moonGarden);
        Assert.Contains("EUR | 900", moonGarden);
        Assert.Contains("views 2100  downloads 340  purchases 12", moonGarden);
        Assert.Contains("[browser] opened https://alice.itch.io/moon-garden", website);
        Assert.StartsWith("== GamesPage", games);
        Assert.StartsWith("== GameDetailsPage: Pixel Forest Tiles ==", pixelForest);
        Assert.Contains("[image] img_logo_colored", pixelForest);
        // A game with no earnings shows zero, and with no platforms it shows no platform line.
        Assert.Contains("Earnings: 0", pixelForest);
        Assert.DoesNotContain("Windows", pixelForest);
    }

    [Fact]
    public void A_refresh_records_a_snapshot_first_then_only_on_changed_counts_or_after_a_day()
    {
        var phone = standIns.SignedIn("alice-key");
        var sessions = phone.Shell.Handler.MauiContext.Services.GetRequiredService<ISessionService>();
        // Re-read on each call rather than held, so each check sees the history kept under game id
        // 101 as stored after the latest pull.
        List<GameSnapshot> History() => sessions.GetSession(sessions.GetCurrentSessionId()).GameSnapshots["101"];
        // The original text is kept so the finally block can undo the purchase-count edit for the
        // other tests sharing this fixture.
        var accounts = File.ReadAllText(standIns.AccountsFile);
        try
        {
            phone.Run("pull");
            Assert.Single(History());
            phone.Run("pull");
            // A second pull with the same counts on the same day adds nothing.
            Assert.Single(History());

            File.WriteAllText(standIns.AccountsFile, accounts.Replace("\"purchases_count\": 12", "\"purchases_count\": 13"));
            phone.Run("pull");
            // Changing the purchases from 12 to 13 on the server makes the next pull record a
            // second snapshot.
            Assert.Equal([12, 13], History().Select(s => s.Purchases));

            // Backdating the latest snapshot by two days makes the next pull record a third one
            // under the after-a-day rule, even with unchanged counts.
            History()[1].Timestamp = DateTime.Now.AddDays(-2);
            phone.Run("pull");
            Assert.Equal(3, History().Count);

            // A new phone on the same preferences file reads the stored session back, so the
            // details page lists all three snapshots, one purchases line each.
            var restarted = new Host.Phone(phone.PreferencesFile);
            restarted.Start();
            restarted.Run("pull");
            restarted.Run("item 1");
            Assert.Equal(3, restarted.Screen().Split('\n').Count(l => l.Contains("  purchases ")));
        }
        finally
        {
            File.WriteAllText(standIns.AccountsFile, accounts);
        }
    }

    [Fact]
    public void Refreshing_offline_warns_and_keeps_the_list()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("pull");
        phone.Run("network off");

        string screen = null;
        // The alert goes to standard output, while the returned screen still holds the list loaded
        // before going offline.
        var printed = StandIns.Printed(() => screen = phone.Run("pull"));

        Assert.Contains("[alert] Warning: You are offline. [OK]", printed);
        Assert.Contains("1. [image] https://img.itch.zone/covers/moon-garden.png | Moon Garden | game", screen);
    }

    [Fact]
    public void Page_and_action_events_reach_the_analytics_sink()
    {
        // Sign-in also runs inside the capture, so the onboarding, auth and login events are
        // caught along with the games ones.
        var printed = StandIns.Printed(() =>
        {
            var phone = standIns.SignedIn("alice-key");
            phone.Run("pull");
            phone.Run("item 1");
            phone.Run("tap https://img.itch.zone/covers/moon-garden.png");
        });

        foreach (var evt in new[] { "PAGE_ONBOARDING", "PAGE_AUTH", "USER_ACTION_OAUTH", "PAGE_LOGIN", "PAGE_GAMES", "PAGE_GAME_DETAILS" })
            Assert.Contains($"[analytics Information] {evt}", printed);
    }
}
