namespace ItchioInsights.Models;

/// <summary>
/// A data point with a key and a numeric value.
/// </summary>
public class DataPoint {
    /// <summary>
    /// Key labels the count held in Value.
    /// </summary>
    public string Key { get; set; }
    public int Value { get; set; }
}
