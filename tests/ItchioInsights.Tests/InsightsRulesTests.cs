/*
 * Checks the rules that turn downloaded metrics into chart collections, and the collection and
 * service pieces beneath them. The first test writes a hand-built bundle into the metrics file the
 * fixture serves, signs in and opens Insights. It then reads the view model to check order,
 * renamed blank keys, cleaned names, sorting and top-ten padding. Other tests work on
 * CategoryDataPointCollections, DataPointCollection and the top-ten view model directly. The last
 * drives MetricsService against MemoryStorage to see when it downloads, when it serves the cache
 * and what clearing removes.
 */
using ItchioInsights.Metrics.Models;
using ItchioInsights.Models;
using ItchioInsights.Services;
using ItchioInsights.ViewModels;

namespace ItchioInsights.Tests;

public class InsightsRulesTests(StandIns standIns) : IClassFixture<StandIns>
{
    [Fact]
    public void A_category_is_built_in_order_with_named_blank_keys_cleaned_names_and_full_top_tens()
    {
        // Only the game distributions, the price split and two top lists carry data, so every
        // other breakdown is empty and must be left out of the tab lists.
        var bundle = new MetricsBundle
        {
            Totals = new MetricsTotals { Games = 50, Tools = 7, Books = 20 },
            RawDistributions = new MetricsDistributionBundle(),
            BinaryDistributions = new MetricsBinaryDistributionBundle(),
            TopDistributions = new MetricsDistributionBundle(),
        };
        var games = bundle.RawDistributions.Games;
        // The blank genre key is expected back as Unspecified, and points come out sorted by their
        // shown key: Action, Puzzle, Unspecified.
        games.Genre = new() { ["Puzzle"] = 5, [""] = 9, ["Action"] = 2 };
        games.Rating = new() { [""] = 3, ["5"] = 1 };
        // Both names are expected back readable, the escaped apostrophe becoming a plain one, as
        // the Made With assertion shows.
        games.MadeWith = new() { ["L\u00c3\u0096VE"] = 4, ["Kat&#039;s Engine"] = 1 };
        bundle.BinaryDistributions.Games.Price = new MetricsBinaryDistribution { Yes = 30, No = 20 };
        // Top lists are ordered by value instead: Ann 9, then Unknown 7 from the blank author,
        // then Bo's 1, padded out to ten entries.
        bundle.TopDistributions.Games.Authors = new() { [""] = 7, ["Ann"] = 9, ["Bo&#039;s"] = 1 };
        bundle.TopDistributions.Games.Platforms = new() { [""] = 2 };
        // Written before sign-in, so the first visit to Insights downloads this bundle.
        File.WriteAllText(standIns.MetricsFile, bundle.ToJson());
        var phone = standIns.SignedIn("alice-key");

        phone.Run("tap InsightsPage");
        var insights = phone.Shell.Handler.MauiContext.Services.GetRequiredService<InsightsViewModel>();
        var category = insights.Games;

        // Only the non-empty raw breakdowns appear, in a fixed order with Made With ahead of
        // Genres.
        Assert.Equal(["Category", "Made With", "Genres", "Rating"], category.RawDistributions.Select(d => d.Header));
        Assert.Equal(["Games:50"], Points(category.RawDistributionCategory));
        Assert.Equal(["Action:2", "Puzzle:5", "Unspecified:9"], Points(category.RawDistributionGenres));
        Assert.Equal(["5:1", "Unrated:3"], Points(category.RawDistributionRatings));
        Assert.Equal(["Kat's Engine:1", "LÖVE:4"], Points(category.RawDistributionMadeWith));
        // The Yes count shows as Paid and the No count as Free, in that order.
        Assert.Equal(["Paid:30", "Free:20"], Points(category.BinaryDistributionPrice));
        Assert.Equal(["Prices", "Ratings", "Reviews Count"], category.BinaryDistributions.Select(d => d.Header));
        Assert.Equal("Creators", category.TopTenDistributions.First().Header);
        // Every leaderboard has exactly ten points, including the platforms list built from a
        // single entry.
        Assert.All(category.TopTenDistributions, list => Assert.Equal(10, list.DataPoints.Count));
        Assert.Equal(["Ann:9", "Unknown:7", "Bo's:1"], Points(category.TopTenAuthors).Take(3));
        Assert.Equal(["Unknown:2"], Points(category.TopTenPlatforms).Take(1));
        // The ALL category holds nine points; only the three with totals are non-zero, and they
        // come in a fixed order, not by size.
        Assert.Equal(["Tools:7", "Books:20", "Games:50"], Points(insights.Items.RawDistributionCategory).Where(p => !p.EndsWith(":0")));
        Assert.Equal(9, insights.Items.RawDistributionCategory.DataPoints.Count);

        // A visit after a newer bundle reloads the collections, and the counts staying at three
        // and ten show they are emptied before refilling, not appended to.
        standIns.PublishNewerMetrics();
        phone.Run("tap GamesPage");
        phone.Run("tap InsightsPage");
        Assert.Equal(["Action:2", "Puzzle:5", "Unspecified:9"], Points(category.RawDistributionGenres));
        Assert.Equal(10, category.TopTenAuthors.DataPoints.Count);
    }

    [Fact]
    public void Initialize_skips_empty_breakdowns_and_reset_empties_every_breakdown()
    {
        var category = new CategoryDataPointCollections { Header = "Games" };
        category.RawDistributionStatus.DataPoints.Add(new DataPoint { Key = "Released", Value = 3 });
        category.TopTenLanguages.DataPoints.Add(new DataPoint { Key = "English", Value = 8 });
        category.BinaryDistributionRating.DataPoints.Add(new DataPoint { Key = "Rated", Value = 1 });

        // Calling it twice still leaves a single entry, so initializing doesn't add a breakdown
        // already listed.
        category.InitializeRawDistributions();
        category.InitializeRawDistributions();
        category.InitializeBinaryDistributions();
        category.InitializeTopTenDistributions();

        Assert.Equal([category.RawDistributionStatus], category.RawDistributions);
        Assert.Equal([category.BinaryDistributionRating], category.BinaryDistributions);
        Assert.Equal([category.TopTenLanguages], category.TopTenDistributions);

        // Reset blanks the header and empties each breakdown's points.
        category.Reset();

        Assert.Equal("", category.Header);
        Assert.Empty(category.RawDistributionStatus.DataPoints);
        Assert.Empty(category.TopTenLanguages.DataPoints);
        Assert.Empty(category.BinaryDistributionRating.DataPoints);
    }

    [Fact]
    public void A_collection_is_lettered_by_its_header_and_sized_by_its_points()
    {
        var collection = new DataPointCollection { Header = "Genres" };
        var blank = new DataPointCollection { Header = "  " };
        // The letter is the header's first character, so a header of spaces gives a space.
        Assert.Equal("G", collection.Letter);
        Assert.Equal(" ", blank.Letter);
        // 48 for an empty collection and 240 for five points: 48 per point, with an empty chart
        // still 48 tall.
        Assert.Equal(48, collection.ChartHeight);

        for (int i = 0; i < 5; i++) collection.DataPoints.Add(new DataPoint());

        Assert.Equal(240, collection.ChartHeight);
    }

    [Fact]
    public void The_leaderboard_changes_only_for_an_index_inside_the_lists()
    {
        // UpdateLeaderboard uses none of the six constructor arguments, so nulls are enough here.
        var topTen = new InsightsCategoryTopTenViewModel(null, null, null, null, null, null);
        var first = new DataPointCollection { Header = "Creators" };
        var second = new DataPointCollection { Header = "Genres" };
        topTen.TopTenDistributions = [first, second];

        topTen.UpdateLeaderboard(1);
        Assert.Same(second, topTen.CurrentTopTenDistribution);
        // Indexes 2 and -1 fall outside the two lists and leave the current list as it was.
        topTen.UpdateLeaderboard(2);
        topTen.UpdateLeaderboard(-1);
        Assert.Same(second, topTen.CurrentTopTenDistribution);
        topTen.UpdateLeaderboard(0);
        Assert.Same(first, topTen.CurrentTopTenDistribution);
    }

    [Fact]
    public async Task Metrics_download_when_newer_or_uncached_serve_the_cache_otherwise_and_clear_forgets_it()
    {
        standIns.PointAppAtStandIns();
        var storage = new MemoryStorage();
        var metrics = new MetricsService(storage, new HttpClient(), new SentryAnalyticsService());
        // The counter is shared by every test using this fixture, so only the increase from here
        // is checked.
        var before = standIns.MetricsDownloads;

        var first = await metrics.GetMetricsAsync(1, 1000);
        // The second call on the same service returns the very same object, and a new service on
        // the same storage reads the stored copy without another download.
        var again = await metrics.GetMetricsAsync(1, 1000);
        var fromStorage = await new MetricsService(storage, new HttpClient(), new SentryAnalyticsService()).GetMetricsAsync(1, 1000);
        Assert.Same(first, again);
        // Storage keeps JSON, so the reloaded bundle is a separate object and only its timestamp
        // can be compared.
        Assert.Equal(first.Timestamp, fromStorage.Timestamp);
        Assert.Equal(before + 1, standIns.MetricsDownloads);

        // Raising the server's timestamp by one makes the next call download again, giving the
        // second download.
        standIns.PublishNewerMetrics();
        var newer = await metrics.GetMetricsAsync(1, 1000);
        Assert.Equal(long.Parse(first.Timestamp) + 1, long.Parse(newer.Timestamp));
        Assert.Equal(before + 2, standIns.MetricsDownloads);

        // With the metrics URL pointed away from the running server, the download fails and the
        // service falls back to the stored copy of the newer bundle.
        Environment.SetEnvironmentVariable("ITCHIO_INSIGHTS_METRICS_URL", "http://127.0.0.1:9");
        try
        {
            var offline = await new MetricsService(storage, new HttpClient(), new SentryAnalyticsService()).GetMetricsAsync(1, 1000);
            Assert.Equal(newer.Timestamp, offline.Timestamp);

            // Clearing removes both the bundle and its timestamp from storage, so a new service
            // has nothing to fall back on and returns null.
            metrics.ClearMetrics();

            Assert.False(storage.Contains("Keys/Dev/Nordadex/ItchioInsights/Metrics"));
            Assert.False(storage.Contains("Keys/Dev/Nordadex/ItchioInsights/Metrics/Timestamp"));
            Assert.Null(await new MetricsService(storage, new HttpClient(), new SentryAnalyticsService()).GetMetricsAsync(1, 1000));
        }
        finally
        {
            // Environment variables are process-wide, so the fixture's URLs are put back for the
            // tests that follow.
            standIns.PointAppAtStandIns();
        }
    }

    /// <summary>
    /// Formats each point as key:value so a whole collection can be compared in one assertion.
    /// </summary>
    static IEnumerable<string> Points(DataPointCollection collection) =>
        collection.DataPoints.Select(p => $"{p.Key}:{p.Value}");
}
