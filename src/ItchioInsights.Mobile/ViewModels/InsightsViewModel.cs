/*
 * Loads a metrics bundle through an IMetricsService and turns it into chart-ready DataPoint
 * collections: a totals list plus, for each of ten categories, raw, yes/no and top-ten
 * distributions. Setup does all of this work: it resolves the service on first use, skips the
 * rebuild when the bundle timestamp matches the last one processed, and otherwise refills the
 * existing category objects in place. The ten GoTo commands are wired in SetupCommands. Each one
 * hands one of the filled category objects to the next page through the shared cache and then
 * navigates to InsightsSelectionPage, so the commands only act once Setup has produced a non-null
 * Metrics. Setup failures are reported to analytics and shown to the user as an alert.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.Metrics.Models;
using ItchioInsights.Models;
using ItchioInsights.Mobile.Pages;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ItchioInsights.ViewModels
{
    public class InsightsViewModel : BaseViewModel
    {
        /// <summary>
        /// Last bundle returned by the service. It is assigned even when the timestamp check then
        /// skips the rebuild, and the navigation handlers refuse to act while it is null.
        /// </summary>
        private MetricsBundle _metrics;
        /// <summary>
        /// Resolved lazily from the Shell handler's service provider on the first Setup call and
        /// reused afterwards, so the first Setup needs Shell.Current.Handler to be available.
        /// </summary>
        private IMetricsService _metricsService;
        /// <summary>
        /// Timestamp of the last bundle whose data was rebuilt. It is null until the first
        /// successful fetch, so the first Setup always rebuilds, and it is compared
        /// case-insensitively with each new bundle's Timestamp.
        /// </summary>
        private string _metricsLatestTimestamp;
        /// <summary>
        /// Holds one point per category total in a fixed order. Setup clears and refills this same
        /// instance, and the non-Items categories copy their single Category point from it.
        /// </summary>
        private DataPointCollection _itemTotals = new DataPointCollection();
        private CategoryDataPointCollections _inspectedCategory = new CategoryDataPointCollections();
        /// <summary>
        /// Each category object is created once here, and Setup mutates it in place through Reset
        /// and Add. A refresh therefore never calls the property setters below and never raises
        /// their change notifications.
        /// </summary>
        private CategoryDataPointCollections _soundtracks = new CategoryDataPointCollections();
        private CategoryDataPointCollections _items = new CategoryDataPointCollections();
        private CategoryDataPointCollections _books = new CategoryDataPointCollections();
        private CategoryDataPointCollections _comics = new CategoryDataPointCollections();
        private CategoryDataPointCollections _games = new CategoryDataPointCollections();
        private CategoryDataPointCollections _game_assets = new CategoryDataPointCollections();
        private CategoryDataPointCollections _game_mods = new CategoryDataPointCollections();
        private CategoryDataPointCollections _misc = new CategoryDataPointCollections();
        private CategoryDataPointCollections _physical_games = new CategoryDataPointCollections();
        private CategoryDataPointCollections _tools = new CategoryDataPointCollections();

        public InsightsViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) :
            base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
        {

        }

        /// <summary>
        /// Setting Metrics raises a change notification each time Setup fetches, even when the
        /// rebuild is then skipped.
        /// </summary>
        public MetricsBundle Metrics
        {
            get => _metrics;
            set { _metrics = value; OnPropertyChanged(); }
        }
        public DataPointCollection ItemTotals
        {
            get => _itemTotals;
            set { _itemTotals = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections InspectedCategory
        {
            get => _inspectedCategory;
            set { _inspectedCategory = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Soundtracks
        {
            get => _soundtracks;
            set { _soundtracks = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Items
        {
            get => _items;
            set { _items = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Books
        {
            get => _books;
            set { _books = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Comics
        {
            get => _comics;
            set { _comics = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Games
        {
            get => _games;
            set { _games = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections GameAssets
        {
            get => _game_assets;
            set { _game_assets = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections GameMods
        {
            get => _game_mods;
            set { _game_mods = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Misc
        {
            get => _misc;
            set { _misc = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections PhysicalGames
        {
            get => _physical_games;
            set { _physical_games = value; OnPropertyChanged(); }
        }
        public CategoryDataPointCollections Tools
        {
            get => _tools;
            set { _tools = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Each command stays null until SetupCommands assigns it.
        /// </summary>
        public ICommand GoToSoundtracksInsights { get; private set; }
        public ICommand GoToGamesInsights { get; private set; }
        public ICommand GoToItemsInsights { get; private set; }
        public ICommand GoToGameModsInsights { get; private set; }
        public ICommand GoToGameAssetsInsights { get; private set; }
        public ICommand GoToPhysicalGamesInsights { get; private set; }
        public ICommand GoToComicsInsights { get; private set; }
        public ICommand GoToBooksInsights { get; private set; }
        public ICommand GoToMiscInsights { get; private set; }
        public ICommand GoToToolsInsights { get; private set; }

        /// <summary>
        /// Shared body of every GoTo command. It does nothing while IsBusy is set, when it is given
        /// a null collection, or before Setup has loaded any Metrics. The chosen collection reaches
        /// the next page through _cache.CategoryDistributions rather than as a navigation argument,
        /// which is why GoTo receives null.
        /// </summary>
        private async Task gotoCategoryInsightsPageImpl(CategoryDataPointCollections categoryDataPointCollections)
        {
            if (IsBusy || categoryDataPointCollections is null || Metrics is null) return;
            IsBusy = true;
            _cache.CategoryDistributions = categoryDataPointCollections;
            await Task.Delay(100);
            await _navigation.GoTo<InsightsSelectionPage>(null);
        }
        /// <summary>
        /// The ten handlers differ only in which category property they pass. They are async void
        /// because Command takes a plain Action, and they read the property at tap time, so they
        /// see the instance Setup refilled.
        /// </summary>
        private async void gotoSoundtracksInsightsImpl()
        {
            await gotoCategoryInsightsPageImpl(Soundtracks);
        }
        private async void gotoGamesInsightsImpl()
        {
            await gotoCategoryInsightsPageImpl(Games);
        }
        private async void gotoItemsInsightsImpl()
        {
            await gotoCategoryInsightsPageImpl(Items);
        }
        private async void gotoGameModsImpl()
        {
            await gotoCategoryInsightsPageImpl(GameMods);
        }
        private async void gotoGameAssetsImpl()
        {
            await gotoCategoryInsightsPageImpl(GameAssets);
        }
        private async void gotoPhysicalGamesImpl()
        {
            await gotoCategoryInsightsPageImpl(PhysicalGames);
        }
        private async void gotoComicsImpl()
        {
            await gotoCategoryInsightsPageImpl(Comics);
        }
        private async void gotoBooksImpl()
        {
            await gotoCategoryInsightsPageImpl(Books);
        }
        private async void gotoMiscImpl()
        {
            await gotoCategoryInsightsPageImpl(Misc);
        }
        private async void gotoToolsImpl()
        {
            await gotoCategoryInsightsPageImpl(Tools);
        }

        /// <summary>
        /// Fetches the bundle and rebuilds every chart collection. Any exception, including the
        /// explicit one for a null bundle, lands in the catch block, and the finally block resets
        /// IsBusy on every path, including the early timestamp return.
        /// </summary>
        public override async Task Setup()
        {
            try
            {
                IsBusy = true;
                await Task.Delay(100);
                // The ??= resolves the service only when none is held yet; later calls reuse the
                // stored instance.
                _metricsService ??= Shell.Current.Handler.MauiContext.Services.GetService<IMetricsService>();
                Metrics = await _metricsService.GetMetricsAsync(5, 300);

                // A null bundle is turned into an exception so it follows the same
                // analytics-and-alert path as a failed download.
                if (Metrics is null) throw new Exception();
                // A bundle with the same timestamp as the last rebuild, ignoring case, is treated
                // as unchanged. For example, a second Setup that receives the same timestamp
                // returns here and leaves the totals and category collections with their current
                // contents.
                if (_metricsLatestTimestamp is not null && _metricsLatestTimestamp.Equals(Metrics.Timestamp, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                // The timestamp is recorded before the rebuild starts, so any later bundle
                // carrying this timestamp will skip the rebuild.
                _metricsLatestTimestamp = Metrics.Timestamp;

                ItemTotals.Header = string.Empty;
                ItemTotals.DataPoints.Clear();
                ItemTotals.Header = "Totals";

                // Populate the total items for display.
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Books", Value = Metrics.Totals.Books });
                // These Key strings must match the names in the categories array below, because
                // each non-Items category finds its total by exact key comparison; "Items" has no
                // entry here.
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Comics", Value = Metrics.Totals.Comics });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Games", Value = Metrics.Totals.Games });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Game Assets", Value = Metrics.Totals.GameAssets });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Game Mods", Value = Metrics.Totals.GameMods });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Misc", Value = Metrics.Totals.Misc });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Physical Games", Value = Metrics.Totals.PhysicalGames });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Soundtracks", Value = Metrics.Totals.Soundtracks });
                ItemTotals.DataPoints.Add(new DataPoint { Key = "Tools", Value = Metrics.Totals.Tools });

                // This array drives the loop order. Every name must be a key in all four
                // dictionaries below, or the lookup throws KeyNotFoundException and the whole
                // refresh falls into the catch block.
                var categories = new string[] { "Items", "Books", "Comics", "Games", "Game Assets", "Game Mods", "Misc", "Physical Games", "Soundtracks", "Tools" };
                var rawDistributions = new Dictionary<string, MetricsDistributionCollection>()
                {
                    { "Items"         , Metrics.RawDistributions.Items        },
                    { "Books"         , Metrics.RawDistributions.Books        },
                    { "Comics"        , Metrics.RawDistributions.Comics       },
                    { "Games"         , Metrics.RawDistributions.Games        },
                    { "Game Assets"   , Metrics.RawDistributions.GameAssets   },
                    { "Game Mods"     , Metrics.RawDistributions.GameMods     },
                    { "Misc"          , Metrics.RawDistributions.Misc         },
                    { "Physical Games", Metrics.RawDistributions.PhysicalGames},
                    { "Soundtracks"   , Metrics.RawDistributions.Soundtracks  },
                    { "Tools"         , Metrics.RawDistributions.Tools        },
                };
                // These pairs feed the Paid/Free, Rated/Unrated and Reviewed/Unreviewed charts
                // built further down.
                var binaryDistributions = new Dictionary<string, MetricsBinaryDistributionCollection>()
                {
                    { "Items"         , Metrics.BinaryDistributions.Items        },
                    { "Books"         , Metrics.BinaryDistributions.Books        },
                    { "Comics"        , Metrics.BinaryDistributions.Comics       },
                    { "Games"         , Metrics.BinaryDistributions.Games        },
                    { "Game Assets"   , Metrics.BinaryDistributions.GameAssets   },
                    { "Game Mods"     , Metrics.BinaryDistributions.GameMods     },
                    { "Misc"          , Metrics.BinaryDistributions.Misc         },
                    { "Physical Games", Metrics.BinaryDistributions.PhysicalGames},
                    { "Soundtracks"   , Metrics.BinaryDistributions.Soundtracks  },
                    { "Tools"         , Metrics.BinaryDistributions.Tools        }
                };
                // These collections feed the descending top-ten lists built further down.
                var topDistributions = new Dictionary<string, MetricsDistributionCollection>()
                {
                    { "Items"         , Metrics.TopDistributions.Items        },
                    { "Books"         , Metrics.TopDistributions.Books        },
                    { "Comics"        , Metrics.TopDistributions.Comics       },
                    { "Games"         , Metrics.TopDistributions.Games        },
                    { "Game Assets"   , Metrics.TopDistributions.GameAssets   },
                    { "Game Mods"     , Metrics.TopDistributions.GameMods     },
                    { "Misc"          , Metrics.TopDistributions.Misc         },
                    { "Physical Games", Metrics.TopDistributions.PhysicalGames},
                    { "Soundtracks"   , Metrics.TopDistributions.Soundtracks  },
                    { "Tools"         , Metrics.TopDistributions.Tools        },
                };
                // The dictionary holds references to the current category objects, so changes made
                // through these entries land in the public properties themselves.
                var categoryCollections = new Dictionary<string, CategoryDataPointCollections>()
                {
                    { "Items"         , this.Items        },
                    { "Books"         , this.Books        },
                    { "Comics"        , this.Comics       },
                    { "Games"         , this.Games        },
                    { "Game Assets"   , this.GameAssets   },
                    { "Game Mods"     , this.GameMods     },
                    { "Misc"          , this.Misc         },
                    { "Physical Games", this.PhysicalGames},
                    { "Soundtracks"   , this.Soundtracks  },
                    { "Tools"         , this.Tools        },
                };

                foreach (var category in categories)
                {
                    // Each lookup uses the same display name, so all four sources for one category
                    // are read together.
                    var rawDistributionForCategory = rawDistributions[category];
                    var binaryDistributionForCategory = binaryDistributions[category];
                    var topDistributionForCategory = topDistributions[category];
                    var categoryCollection = categoryCollections[category];
                    categoryCollection.Reset();
                    categoryCollection.Header = category;

                    // For Items, the Category chart receives every total, for example nine points
                    // from Books through Tools. For any other category, only the total whose key
                    // equals the category name is copied, giving a single point such as Games
                    // alone.
                    if (category == "Items")
                    {
                        foreach (var item in ItemTotals.DataPoints)
                        {
                            categoryCollection.RawDistributionCategory.Header = "Category";
                            categoryCollection.RawDistributionCategory.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(item.Key) ? "Unspecified" : item.Key, Value = item.Value });
                        }
                    }
                    else
                    {
                        foreach (var item in ItemTotals.DataPoints)
                        {
                            if (item.Key == category)
                            {
                                categoryCollection.RawDistributionCategory.Header = "Category";
                                categoryCollection.RawDistributionCategory.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(item.Key) ? "Unspecified" : item.Key, Value = item.Value });
                            }
                        }
                    }

                    // Sorts the Category points ascending by value by replacing DataPoints with a
                    // new sorted ObservableCollection, since ObservableCollection has no in-place
                    // sort. The other raw charts get the same order by sorting the source pairs
                    // before adding them.
                    categoryCollection.RawDistributionCategory.DataPoints = new ObservableCollection<DataPoint>(categoryCollection.RawDistributionCategory.DataPoints.OrderBy(point => point.Value).ToList());
                    // Each raw chart's header is assigned inside its loop, so it is set only when
                    // the source has at least one pair; an empty source leaves the header as it
                    // was after Reset. Empty or null keys are labelled "Unspecified".
                    foreach (var accessibility in rawDistributionForCategory.Accessibility.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionAccessibility.Header = "Accessibility";
                        categoryCollection.RawDistributionAccessibility.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(accessibility.Key) ? "Unspecified" : accessibility.Key, Value = accessibility.Value });
                    }
                    foreach (var genre in rawDistributionForCategory.Genre.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionGenres.Header = "Genres";
                        categoryCollection.RawDistributionGenres.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(genre.Key) ? "Unspecified" : genre.Key, Value = genre.Value });
                    }
                    foreach (var input in rawDistributionForCategory.Inputs.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionInputs.Header = "Input Systems";
                        categoryCollection.RawDistributionInputs.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(input.Key) ? "Unspecified" : input.Key, Value = input.Value });
                    }
                    foreach (var madeWith in rawDistributionForCategory.MadeWith.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionMadeWith.Header = "Made With";
                        // Only the MadeWith and author keys pass through Clean; all other keys are
                        // used as given.
                        categoryCollection.RawDistributionMadeWith.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(madeWith.Key) ? "Unspecified" : Clean(madeWith.Key), Value = madeWith.Value });
                    }
                    foreach (var platform in rawDistributionForCategory.Platforms.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionPlatforms.Header = "Platforms";
                        categoryCollection.RawDistributionPlatforms.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(platform.Key) ? "Unspecified" : platform.Key, Value = platform.Value });
                    }
                    foreach (var rating in rawDistributionForCategory.Rating.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionRatings.Header = "Rating";
                        // Empty rating keys are labelled "Unrated" rather than "Unspecified".
                        categoryCollection.RawDistributionRatings.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(rating.Key) ? "Unrated" : rating.Key, Value = rating.Value });
                    }
                    foreach (var status in rawDistributionForCategory.Status.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionStatus.Header = "Status";
                        categoryCollection.RawDistributionStatus.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(status.Key) ? "Unspecified" : status.Key, Value = status.Value });
                    }
                    foreach (var timeEstimates in rawDistributionForCategory.AverageSession.OrderBy(pair => pair.Value).ToArray())
                    {
                        categoryCollection.RawDistributionAverageSessions.Header = "Game Session Average Duration";
                        categoryCollection.RawDistributionAverageSessions.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(timeEstimates.Key) ? "Unspecified" : timeEstimates.Key, Value = timeEstimates.Value });
                    }

                    // Each yes/no source always yields exactly two points, Yes first and then No,
                    // each cast to int. Its header is set unconditionally, unlike the loops above.
                    // For example, Price Yes 40 and No 60 become Paid 40 and Free 60.
                    categoryCollection.BinaryDistributionPrice.Header = "Prices";
                    foreach (var dataPoint in new DataPoint[] { new() { Key = "Paid", Value = (int)binaryDistributionForCategory.Price.Yes }, new() { Key = "Free", Value = (int)binaryDistributionForCategory.Price.No } })
                    {
                        categoryCollection.BinaryDistributionPrice.DataPoints.Add(dataPoint);
                    }

                    categoryCollection.BinaryDistributionRating.Header = "Ratings";
                    foreach (var dataPoint in new DataPoint[] { new() { Key = "Rated", Value = (int)binaryDistributionForCategory.Rating.Yes }, new() { Key = "Unrated", Value = (int)binaryDistributionForCategory.Rating.No } })
                    {
                        categoryCollection.BinaryDistributionRating.DataPoints.Add(dataPoint);
                    }

                    categoryCollection.BinaryDistributionReviewsCount.Header = "Reviews Count";
                    foreach (var dataPoint in new DataPoint[] { new() { Key = "Reviewed", Value = (int)binaryDistributionForCategory.ReviewsCount.Yes }, new() { Key = "Unreviewed", Value = (int)binaryDistributionForCategory.ReviewsCount.No } })
                    {
                        categoryCollection.BinaryDistributionReviewsCount.DataPoints.Add(dataPoint);
                    }

                    // Top lists are sorted descending, largest first, and then padded by Complete.
                    // Empty author keys become "Unknown", and non-empty ones go through Clean.
                    foreach (var author in topDistributionForCategory.Authors.OrderByDescending(pair => pair.Value).ToArray())
                    {
                        categoryCollection.TopTenAuthors.Header = "Creators";
                        categoryCollection.TopTenAuthors.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(author.Key) ? "Unknown" : Clean(author.Key), Value = author.Value });
                    }
                    // For example, 7 authors get 3 blank DataPoints appended to reach 10, while 12
                    // authors stay at 12, because Complete never removes points.
                    Complete(categoryCollection.TopTenAuthors.DataPoints, 10);

                    foreach (var genre in topDistributionForCategory.Genre.OrderByDescending(pair => pair.Value).ToArray())
                    {
                        categoryCollection.TopTenGenres.Header = "Genres";
                        categoryCollection.TopTenGenres.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(genre.Key) ? "Unspecified" : genre.Key, Value = genre.Value });
                    }
                    Complete(categoryCollection.TopTenGenres.DataPoints, 10);

                    foreach (var language in topDistributionForCategory.Languages.OrderByDescending(pair => pair.Value).ToArray())
                    {
                        categoryCollection.TopTenLanguages.Header = "Languages";
                        categoryCollection.TopTenLanguages.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(language.Key) ? "Unspecified" : language.Key, Value = language.Value });
                    }
                    Complete(categoryCollection.TopTenLanguages.DataPoints, 10);

                    foreach (var madeWith in topDistributionForCategory.MadeWith.OrderByDescending(pair => pair.Value).ToArray())
                    {
                        categoryCollection.TopTenMadeWith.Header = "Tools of the Trade";
                        categoryCollection.TopTenMadeWith.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(madeWith.Key) ? "Unspecified" : Clean(madeWith.Key), Value = madeWith.Value });
                    }
                    Complete(categoryCollection.TopTenMadeWith.DataPoints, 10);
                    foreach (var platform in topDistributionForCategory.Platforms.OrderByDescending(pair => pair.Value).ToArray())
                    {
                        categoryCollection.TopTenPlatforms.Header = "Platforms";
                        // Empty platform keys are labelled "Unknown" here but "Unspecified" in the
                        // raw Platforms chart.
                        categoryCollection.TopTenPlatforms.DataPoints.Add(new DataPoint() { Key = string.IsNullOrEmpty(platform.Key) ? "Unknown" : platform.Key, Value = platform.Value });
                    }
                    Complete(categoryCollection.TopTenPlatforms.DataPoints, 10);
                    // These three calls run only after every raw, binary and top-ten collection of
                    // the category has been filled.
                    categoryCollection.InitializeRawDistributions();
                    categoryCollection.InitializeBinaryDistributions();
                    categoryCollection.InitializeTopTenDistributions();
                }

                // This check is reached only after a full rebuild, because the early timestamp
                // return skips it. Without Internet access, the loaded data stays in place and
                // only a warning is shown.
                if (Microsoft.Maui.Networking.Connectivity.NetworkAccess != Microsoft.Maui.Networking.NetworkAccess.Internet)
                {
                    await Shell.Current?.DisplayAlert("Warning", "You're offline. Connect to the internet to make sure the insights are available and up-to-date.", "OK");
                }
            }
            catch (Exception ex)
            {
                // The base message gains a connection hint only when network access is not
                // Internet. The same text goes to analytics under MSG and into the alert.
                string errorMessage = "Couldn't download the Insights.";
                if (Microsoft.Maui.Networking.Connectivity.NetworkAccess != Microsoft.Maui.Networking.NetworkAccess.Internet)
                {
                    errorMessage += " Check your internet connection.";
                }
                var properties = new Dictionary<string, string> { { "SOURCE", "InsightsViewModel" }, { "MSG", errorMessage } };
                // Tracking is awaited before the alert is shown, so the report is sent whether or
                // not the user dismisses the dialog.
                await _analytics.TrackExceptionAsync(ex, properties);
                await Shell.Current?.DisplayAlert("Error", errorMessage, "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Each command wraps a parameterless handler, so no CommandParameter is used. Because no
        /// canExecute delegate is given, every command always reports itself executable, and the
        /// busy and null checks happen inside gotoCategoryInsightsPageImpl instead.
        /// </summary>
        protected override Task SetupCommands()
        {
            GoToSoundtracksInsights = new Command(gotoSoundtracksInsightsImpl);
            GoToBooksInsights       = new Command(gotoBooksImpl);
            GoToComicsInsights      = new Command(gotoComicsImpl);
            GoToGameAssetsInsights  = new Command(gotoGameAssetsImpl);
            GoToGameModsInsights    = new Command(gotoGameModsImpl);
            GoToPhysicalGamesInsights = new Command(gotoPhysicalGamesImpl);
            GoToToolsInsights       = new Command(gotoToolsImpl);
            GoToGamesInsights       = new Command(gotoGamesInsightsImpl);
            GoToItemsInsights       = new Command(gotoItemsInsightsImpl);
            GoToMiscInsights        = new Command(gotoMiscImpl);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Normalizes display keys. Every "&amp;#039;" entity becomes an apostrophe, so
        /// "Dev&amp;#039;s Kit" becomes "Dev's Kit", and any value that starts with "LÃ" and ends
        /// with "VE" is replaced wholesale by "LÖVE". The callers pass only non-empty strings,
        /// since they check IsNullOrEmpty first.
        /// </summary>
        protected static string Clean(string arg)
        {
            const string EncodedApostrophe = "&#039;";
            string cleaned = arg;
            cleaned = cleaned.Replace(EncodedApostrophe, "'");
            if (cleaned.StartsWith("LÃ") &&
                cleaned.EndsWith("VE"))
            {
                cleaned = "LÖVE";
            }
            return cleaned;
        }

        /// <summary>
        /// Pads a list up to max with default DataPoint entries, so every top list ends with at
        /// least max entries. A list already at or above max is returned unchanged and is not
        /// trimmed.
        /// </summary>
        private static void Complete(ObservableCollection<DataPoint> dataPoints, int max)
        {
            if (dataPoints.Count >= max) return;
            int original = dataPoints.Count;
            var suppliedCount = max - original;
            for (int x = 0; x < suppliedCount; x++)
                dataPoints.Add(new DataPoint());
        }
    }
}
