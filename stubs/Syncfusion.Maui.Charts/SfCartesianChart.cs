// Stand-in for Syncfusion.Maui.Charts (a paid renderer no registry serves here). It draws
// nothing: it holds what the XAML gives it (axes, legend, series with their ItemsSource,
// X/Y binding paths and Label) and hands its BindingContext on to its series.
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.Charts;

/// <summary>
/// The series are not children of the chart, so its context is pushed to them by hand. This happens
/// when the chart's own BindingContext changes and whenever the Series collection changes, which
/// also reaches a series added after the context was set. Only ItemsSource and Label are bindable;
/// the binding paths, axes, legend and styles are plain properties that the chart only holds.
/// </summary>
[ContentProperty(nameof(Series))]
public class SfCartesianChart : View
{
    public ObservableCollection<CartesianSeries> Series { get; } = new();
    public ObservableCollection<ChartAxis> XAxes { get; } = new();
    public ObservableCollection<ChartAxis> YAxes { get; } = new();
    public bool IsTransposed { get; set; }
    public ChartTooltipBehavior TooltipBehavior { get; set; }
    public ChartLegend Legend { get; set; }

    public SfCartesianChart()
    {
        Series.CollectionChanged += (_, _) => PassBindingContext();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        PassBindingContext();
    }

    void PassBindingContext()
    {
        foreach (var series in Series)
            SetInheritedBindingContext(series, BindingContext);
    }
}

public abstract class CartesianSeries : BindableObject
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(CartesianSeries));
    public static readonly BindableProperty LabelProperty =
        BindableProperty.Create(nameof(Label), typeof(string), typeof(CartesianSeries));

    public object ItemsSource
    {
        get => GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public string XBindingPath { get; set; }
    public string YBindingPath { get; set; }
    public bool EnableAnimation { get; set; }
    public bool EnableTooltip { get; set; }
    public bool ShowDataLabels { get; set; }
    public ChartLegendIconType LegendIcon { get; set; }
    public Brush Fill { get; set; }
    public Brush Stroke { get; set; }
}

public class ColumnSeries : CartesianSeries
{
    public CornerRadius CornerRadius { get; set; }
    public CartesianDataLabelSettings DataLabelSettings { get; set; }
}

public class ChartTooltipBehavior
{
}

public class ChartLegend
{
    public bool IsVisible { get; set; }
    public LegendPlacement Placement { get; set; }
    public DataTemplate ItemTemplate { get; set; }
}

public abstract class ChartAxis
{
    public EdgeLabelsDrawingMode EdgeLabelsDrawingMode { get; set; }
    public bool ShowMajorGridLines { get; set; }
    public bool IsVisible { get; set; } = true;
    public ChartAxisTickStyle MajorTickStyle { get; set; }
}

public class CategoryAxis : ChartAxis
{
    public ChartLineStyle MajorGridLineStyle { get; set; }
    public ChartAxisLabelStyle LabelStyle { get; set; }
    public ChartAxisTitle Title { get; set; }
}

public class NumericalAxis : ChartAxis
{
    public bool ShowMinorGridLines { get; set; }
}

public class ChartLineStyle
{
    public Brush Stroke { get; set; }
}

public class ChartAxisTickStyle
{
    public Brush Stroke { get; set; }
    public double TickSize { get; set; }
}

public class ChartAxisTitle
{
    public string Text { get; set; }
}

public class ChartAxisLabelStyle : BindableObject
{
    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ChartAxisLabelStyle));

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public double FontSize { get; set; }
}

public class CartesianDataLabelSettings
{
    public DataLabelAlignment BarAlignment { get; set; }
    public DataLabelPlacement LabelPlacement { get; set; }
    public ChartDataLabelStyle LabelStyle { get; set; }
}

public class ChartDataLabelStyle
{
    public string FontFamily { get; set; }
    public FontAttributes FontAttributes { get; set; }
    [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
    public double FontSize { get; set; }
    public Color TextColor { get; set; }
}

public enum EdgeLabelsDrawingMode { Center, Shift, Fit, Hide }
public enum LegendPlacement { Top, Bottom, Left, Right }
public enum ChartLegendIconType { Circle, Rectangle }
public enum DataLabelAlignment { Top, Middle, Bottom }
public enum DataLabelPlacement { Auto, Inner, Center, Outer }
