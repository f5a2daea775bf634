/*
 * Groups one category's chart data into eighteen individual point collections, split into raw
 * distributions, binary distributions and top-ten lists, each exposed as a bindable property that
 * raises a change notification on every assignment. Callers fill the individual collections and
 * then call the matching Initialize method. That method rebuilds the corresponding aggregate list
 * from only those collections that hold at least one point, in a fixed order.
 * AddCollectionIfNotEmpty is the single filter the three Initialize methods share. Reset empties
 * the header and the points of every individual collection in place, but leaves the three
 * aggregate lists untouched until they are initialized again.
 */
using System.Collections.ObjectModel;

namespace ItchioInsights.Models;

/// <summary>
///  All data point collections of a category.
/// </summary>
public class CategoryDataPointCollections : BindableObject {
    /// <summary>
    /// Starts as an empty string, the same value Reset later restores.
    /// </summary>
    private string _header = "";

    /// <summary>
    /// The setter raises PropertyChanged on every assignment, even when the new value equals the
    /// old one; every property in this class follows the same pattern.
    /// </summary>
    public string Header {
        get => _header;
        set {
            _header = value;
            OnPropertyChanged(nameof(Header));
        }
    }

    /// <summary>
    /// Aggregate list rebuilt by InitializeRawDistributions; it holds references to the individual
    /// raw collections below, not copies of them.
    /// </summary>
    private ObservableCollection<DataPointCollection> _rawDistributions = [];

    /// <summary>
    /// Assigning a new list notifies bindings, and InitializeRawDistributions then clears and
    /// refills whichever instance is current at that time.
    /// </summary>
    public ObservableCollection<DataPointCollection> RawDistributions {
        get => _rawDistributions;
        set {
            _rawDistributions = value;
            OnPropertyChanged(nameof(RawDistributions));
        }
    }

    /// <summary>
    /// Each individual collection starts as an empty instance so it exists before any data arrives;
    /// Reset dereferences it and its DataPoints directly and would throw if either were later
    /// assigned null.
    /// </summary>
    private DataPointCollection _rawDistributionCategory = new();

    public DataPointCollection RawDistributionCategory {
        get => _rawDistributionCategory;
        set {
            _rawDistributionCategory = value;
            OnPropertyChanged(nameof(RawDistributionCategory));
        }
    }

    private DataPointCollection _rawDistributionStatus = new();

    public DataPointCollection RawDistributionStatus {
        get => _rawDistributionStatus;
        set {
            _rawDistributionStatus = value;
            OnPropertyChanged(nameof(RawDistributionStatus));
        }
    }

    private DataPointCollection _rawDistributionPlatforms = new();

    public DataPointCollection RawDistributionPlatforms {
        get => _rawDistributionPlatforms;
        set {
            _rawDistributionPlatforms = value;
            OnPropertyChanged(nameof(RawDistributionPlatforms));
        }
    }

    private DataPointCollection _rawDistributionMadeWith = new();

    public DataPointCollection RawDistributionMadeWith {
        get => _rawDistributionMadeWith;
        set {
            _rawDistributionMadeWith = value;
            OnPropertyChanged(nameof(RawDistributionMadeWith));
        }
    }

    private DataPointCollection _rawDistributionGenres = new();

    public DataPointCollection RawDistributionGenres {
        get => _rawDistributionGenres;
        set {
            _rawDistributionGenres = value;
            OnPropertyChanged(nameof(RawDistributionGenres));
        }
    }

    private DataPointCollection _rawDistributionRatings = new();

    public DataPointCollection RawDistributionRatings {
        get => _rawDistributionRatings;
        set {
            _rawDistributionRatings = value;
            OnPropertyChanged(nameof(RawDistributionRatings));
        }
    }

    private DataPointCollection _rawDistributionAverageSessions = new();

    public DataPointCollection RawDistributionAverageSessions {
        get => _rawDistributionAverageSessions;
        set {
            _rawDistributionAverageSessions = value;
            OnPropertyChanged(nameof(RawDistributionAverageSessions));
        }
    }

    private DataPointCollection _rawDistributionInputs = new();

    public DataPointCollection RawDistributionInputs {
        get => _rawDistributionInputs;
        set {
            _rawDistributionInputs = value;
            OnPropertyChanged(nameof(RawDistributionInputs));
        }
    }

    private DataPointCollection _rawDistributionAccessibility = new();

    public DataPointCollection RawDistributionAccessibility {
        get => _rawDistributionAccessibility;
        set {
            _rawDistributionAccessibility = value;
            OnPropertyChanged(nameof(RawDistributionAccessibility));
        }
    }

    /// <summary>
    /// Aggregate of the price, rating and reviews-count collections, rebuilt by
    /// InitializeBinaryDistributions.
    /// </summary>
    private ObservableCollection<DataPointCollection> _binaryDistributions = [];

    public ObservableCollection<DataPointCollection> BinaryDistributions {
        get => _binaryDistributions;
        set {
            _binaryDistributions = value;
            OnPropertyChanged(nameof(BinaryDistributions));
        }
    }

    private DataPointCollection _binaryDistributionPrice = new();

    public DataPointCollection BinaryDistributionPrice {
        get => _binaryDistributionPrice;
        set {
            _binaryDistributionPrice = value;
            OnPropertyChanged(nameof(BinaryDistributionPrice));
        }
    }

    private DataPointCollection _binaryDistributionRating = new();

    public DataPointCollection BinaryDistributionRating {
        get => _binaryDistributionRating;
        set {
            _binaryDistributionRating = value;
            OnPropertyChanged(nameof(BinaryDistributionRating));
        }
    }

    private DataPointCollection _binaryDistributionReviewsCount = new();

    public DataPointCollection BinaryDistributionReviewsCount {
        get => _binaryDistributionReviewsCount;
        set {
            _binaryDistributionReviewsCount = value;
            OnPropertyChanged(nameof(BinaryDistributionReviewsCount));
        }
    }

    /// <summary>
    /// Aggregate of the six top-ten collections, rebuilt by InitializeTopTenDistributions.
    /// </summary>
    private ObservableCollection<DataPointCollection> _topTenDistributions = [];
    
    public ObservableCollection<DataPointCollection> TopTenDistributions {
        get => _topTenDistributions;
        set {
            _topTenDistributions = value;
            OnPropertyChanged(nameof(TopTenDistributions));
        }
    }

    private DataPointCollection _topTenAuthors = new();

    public DataPointCollection TopTenAuthors {
        get => _topTenAuthors;
        set {
            _topTenAuthors = value;
            OnPropertyChanged(nameof(TopTenAuthors));
        }
    }

    private DataPointCollection _topTenPlatforms = new();

    public DataPointCollection TopTenPlatforms {
        get => _topTenPlatforms;
        set {
            _topTenPlatforms = value;
            OnPropertyChanged(nameof(TopTenPlatforms));
        }
    }

    private DataPointCollection _topTenPublishers = new();

    public DataPointCollection TopTenPublishers {
        get => _topTenPublishers;
        set {
            _topTenPublishers = value;
            OnPropertyChanged(nameof(TopTenPublishers));
        }
    }

    private DataPointCollection _topTenGenres = new();

    public DataPointCollection TopTenGenres {
        get => _topTenGenres;
        set {
            _topTenGenres = value;
            OnPropertyChanged(nameof(TopTenGenres));
        }
    }

    private DataPointCollection _topTenMadeWith = new();

    public DataPointCollection TopTenMadeWith {
        get => _topTenMadeWith;
        set {
            _topTenMadeWith = value;
            OnPropertyChanged(nameof(TopTenMadeWith));
        }
    }

    private DataPointCollection _topTenLanguages = new();

    public DataPointCollection TopTenLanguages {
        get => _topTenLanguages;
        set {
            _topTenLanguages = value;
            OnPropertyChanged(nameof(TopTenLanguages));
        }
    }

    /// <summary>
    /// Clearing first means repeated calls with unchanged data produce the same list; without it,
    /// each call would append the same collections again. The add order below becomes the order in
    /// the list, so if only Status has no points, it is skipped and the other eight keep their
    /// relative order.
    /// </summary>
    public void InitializeRawDistributions() {
        RawDistributions.Clear();

        AddCollectionIfNotEmpty(RawDistributions, RawDistributionCategory);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionStatus);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionPlatforms);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionMadeWith);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionGenres);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionRatings);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionAverageSessions);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionInputs);
        AddCollectionIfNotEmpty(RawDistributions, RawDistributionAccessibility);
    }

    /// <summary>
    /// Uses the same clear-then-filter pattern as InitializeRawDistributions; for example, if only
    /// Price and ReviewsCount hold points, the list ends up with those two, in that order.
    /// </summary>
    public void InitializeBinaryDistributions() {
        BinaryDistributions.Clear();
        AddCollectionIfNotEmpty(BinaryDistributions, BinaryDistributionPrice);
        AddCollectionIfNotEmpty(BinaryDistributions, BinaryDistributionRating);
        AddCollectionIfNotEmpty(BinaryDistributions, BinaryDistributionReviewsCount);
    }

    /// <summary>
    /// Adds in alphabetical order by name (Authors, Genres, Languages, MadeWith, Platforms,
    /// Publishers), which differs from the order in which the properties are declared.
    /// </summary>
    public void InitializeTopTenDistributions() {
        TopTenDistributions.Clear();
        AddCollectionIfNotEmpty(TopTenDistributions, TopTenAuthors);
        AddCollectionIfNotEmpty(TopTenDistributions, TopTenGenres);
        AddCollectionIfNotEmpty(TopTenDistributions, TopTenLanguages);
        AddCollectionIfNotEmpty(TopTenDistributions, TopTenMadeWith);
        AddCollectionIfNotEmpty(TopTenDistributions, TopTenPlatforms);
        AddCollectionIfNotEmpty(TopTenDistributions, TopTenPublishers);
    }

    /// <summary>
    /// Appends collection to collectionList only when collection is non-null and its DataPoints is
    /// non-null with at least one element; otherwise it returns without changing the list. It does
    /// not check whether collectionList already contains the collection, so duplicates are avoided
    /// only because each caller clears the list first.
    /// </summary>
    private static void AddCollectionIfNotEmpty(ObservableCollection<DataPointCollection> collectionList, DataPointCollection collection) {
        if (collection is null) {
            return;
        }

        if (collection.DataPoints is null) {
            return;
        }

        if (!collection.DataPoints.Any()) {
            return;
        }

        collectionList.Add(collection);
    }
    
    /// <summary>
    /// Clears points in place instead of replacing the collections, so anything bound to these same
    /// DataPointCollection instances sees the removal through their ObservableCollection
    /// notifications. The Header of each individual collection is left as it is.
    /// </summary>
    public void Reset() {
        // Goes through the property rather than the field so bindings are notified of the cleared
        // header.
        Header = string.Empty;
        RawDistributionCategory.DataPoints.Clear();
        RawDistributionStatus.DataPoints.Clear();
        RawDistributionPlatforms.DataPoints.Clear();
        RawDistributionMadeWith.DataPoints.Clear();
        RawDistributionGenres.DataPoints.Clear();
        RawDistributionRatings.DataPoints.Clear();
        RawDistributionAverageSessions.DataPoints.Clear();
        RawDistributionInputs.DataPoints.Clear();
        RawDistributionAccessibility.DataPoints.Clear();
        BinaryDistributionPrice.DataPoints.Clear();
        BinaryDistributionRating.DataPoints.Clear();
        BinaryDistributionReviewsCount.DataPoints.Clear();
        TopTenAuthors.DataPoints.Clear();
        TopTenGenres.DataPoints.Clear();
        TopTenLanguages.DataPoints.Clear();
        TopTenMadeWith.DataPoints.Clear();
        TopTenPlatforms.DataPoints.Clear();
        TopTenPublishers.DataPoints.Clear();
    }
}
