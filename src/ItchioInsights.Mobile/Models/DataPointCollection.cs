/*
 * Holds a headed, bindable list of data points, plus derived values for a label letter and a chart
 * height.
 */
using System.Collections.ObjectModel;

namespace ItchioInsights.Models;

/// <summary>
/// A collection of <see cref="DataPoint"/>.
/// </summary>
public class DataPointCollection : BindableObject {
    private string _header;

    public string Header {
        get => _header;
        set {
            _header = value;
            OnPropertyChanged(nameof(Header));
        }
    }

    public string Letter => 
        string.IsNullOrWhiteSpace(_header) ? " " : _header[0].ToString();

    /// <summary>
    /// Grows by 48 per point with a floor of 48: five points give 240, and none gives 48.
    /// </summary>
    public float ChartHeight => DataPoints is { Count: > 0 } 
        ? 48 * DataPoints.Count 
        : 48;

    public ObservableCollection<DataPoint> DataPoints { get; set; } = [];
}
