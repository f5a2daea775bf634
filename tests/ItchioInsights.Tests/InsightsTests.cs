/*
 * Walks the Insights screens through their rendered text: the category tiles, each category's
 * selection page, and the raw, binary and leaderboard pages with their tabs. The metrics come from
 * the fixture's bundle file. The fixture counts each download, so the tests can tell a new
 * download from a cached bundle. The last test points the app away from the metrics server to
 * compare an install holding a cached bundle with a new install, and restores the URLs in a
 * finally block.
 */
namespace ItchioInsights.Tests;

public class InsightsTests(StandIns standIns) : IClassFixture<StandIns>
{
    [Fact]
    public void Insights_shows_the_ten_categories_and_a_tile_opens_its_selection_page()
    {
        var phone = standIns.SignedIn("alice-key");

        var insights = phone.Run("tap InsightsPage");
        var selection = phone.Run("tap Games");

        // Counting tile lines checks that there are exactly ten category tiles, with ALL and Other
        // among them.
        Assert.Equal(10, insights.Split('\n').Count(l => l.StartsWith("[tile] ")));
        Assert.Contains("[tile] ALL", insights);
        Assert.Contains("[tile] Other", insights);
        Assert.StartsWith("== InsightsSelectionPage: Games ==", selection);
        Assert.Contains("[tile] Raw Distributions", selection);
        Assert.Contains("[tile] Binary Distributions", selection);
        Assert.Contains("[tile] Leaderboards", selection);
        // Back from a selection page returns to the Insights page.
        Assert.StartsWith("== InsightsPage", phone.Run("back"));
    }

    [Fact]
    public void Raw_distributions_show_a_chart_per_tab_and_the_title_follows_the_tab()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("tap InsightsPage");
        phone.Run("tap Soundtracks");

        var category = phone.Run("tap Raw Distributions");
        var status = phone.Run("tab 2");

        Assert.StartsWith("== InsightsCategoryRawPage: Category ==", category);
        Assert.Contains("[toolbar] Soundtracks", category);
        // Each tab shows as its number and the first letter of its chart's header, with the
        // current one between stars; the page title changes with the tab chosen.
        Assert.Contains("[tabs] *1:C* | 2:S | 3:P | 4:M | 5:G | 6:R | 7:G | 8:I | 9:A", category);
        Assert.Contains("[chart] Category", category);
        // The count comes from the fixture's copy of the metrics data file.
        Assert.Contains("  Soundtracks: 31520", category);
        Assert.StartsWith("== InsightsCategoryRawPage: Status ==", status);
        Assert.Contains("[chart] Status", status);
        Assert.Contains("  Unspecified: ", status);
        // Back from a chart page goes to the selection page of the category it came from.
        Assert.StartsWith("== InsightsSelectionPage: Soundtracks ==", phone.Run("back"));
    }

    [Fact]
    public void Binary_distributions_show_prices_ratings_and_reviews_and_the_title_follows_the_tab()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("tap InsightsPage");
        phone.Run("tap Tools");

        var prices = phone.Run("tap Binary Distributions");
        var reviews = phone.Run("tab 3");

        Assert.StartsWith("== InsightsCategoryBinaryPage: Prices ==", prices);
        Assert.Contains("[tabs] *1:P* | 2:R | 3:R", prices);
        Assert.Contains("  Paid: ", prices);
        Assert.Contains("  Free: ", prices);
        Assert.StartsWith("== InsightsCategoryBinaryPage: Reviews Count ==", reviews);
        Assert.Contains("  Reviewed: ", reviews);
        Assert.Contains("  Unreviewed: ", reviews);
    }

    [Fact]
    public void Leaderboards_show_the_selected_list_which_names_the_page()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("tap InsightsPage");
        phone.Run("tap Games");

        var creators = phone.Run("tap Leaderboards");
        var genres = phone.Run("tab 2");

        Assert.StartsWith("== InsightsCategoryTopTenPage: Creators ==", creators);
        Assert.Contains("[tabs] *1:C* | 2:G | 3:L | 4:T | 5:P", creators);
        Assert.Contains("Kat's Studio", creators);
        // A tenth row shows the list holds ten entries.
        Assert.Contains("10 | ", creators);
        Assert.StartsWith("== InsightsCategoryTopTenPage: Genres ==", genres);
        Assert.Contains("1 | ", genres);
        // The genres list replaces the creators list on screen instead of being added below it.
        Assert.DoesNotContain("Kat's Studio", genres);
    }

    [Fact]
    public void A_newer_bundle_is_downloaded_on_the_next_visit_and_an_unchanged_one_is_not()
    {
        var phone = standIns.SignedIn("alice-key");
        var before = standIns.MetricsDownloads;

        // The first visit downloads; returning to Insights with the same bundle timestamp uses the
        // cached copy.
        phone.Run("tap InsightsPage");
        phone.Run("tap GamesPage");
        phone.Run("tap InsightsPage");
        Assert.Equal(before + 1, standIns.MetricsDownloads);

        // A bundle whose timestamp has moved on is downloaded on the next visit.
        standIns.PublishNewerMetrics();
        phone.Run("tap GamesPage");
        phone.Run("tap InsightsPage");
        Assert.Equal(before + 2, standIns.MetricsDownloads);
    }

    [Fact]
    public void With_the_server_down_the_cached_insights_show_and_with_nothing_cached_an_alert()
    {
        var phone = standIns.SignedIn("alice-key");
        phone.Run("tap InsightsPage");
        Environment.SetEnvironmentVariable("ITCHIO_INSIGHTS_METRICS_URL", "http://127.0.0.1:9");
        try
        {
            // This phone shares the preferences file where the first visit stored the bundle, so
            // it shows Insights without the server.
            var cached = new Host.Phone(phone.PreferencesFile);
            cached.Start();
            cached.Run("tap InsightsPage");
            Assert.StartsWith("== InsightsSelectionPage: Books ==", cached.Run("tap Books"));

            // A new install has nothing cached, so it alerts and its category tiles open nothing.
            var fresh = standIns.NewPhone();
            fresh.Start();
            StandIns.SignIn(fresh, "alice-key");
            var printed = StandIns.Printed(() => fresh.Run("tap InsightsPage"));
            Assert.Contains("[alert] Error: Couldn't download the Insights. [OK]", printed);
            Assert.StartsWith("== InsightsPage", fresh.Run("tap Books"));
        }
        finally
        {
            standIns.PointAppAtStandIns();
        }
    }
}
