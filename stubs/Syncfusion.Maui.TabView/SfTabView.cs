// Stand-in for Syncfusion.Maui.TabView (a paid control no registry serves here). It keeps its
// tab items as children, so they and their content inherit the page's BindingContext, and
// setting SelectedIndex marks the selected item and raises SelectionChanged.
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.TabView;

/// <summary>
/// Each change to Items rebuilds the stack and re-marks selection against the stored index,
/// truncated to an int. Setting SelectedIndex raises SelectionChanged on every set, even with an
/// unchanged value.
/// </summary>
[ContentProperty(nameof(Items))]
public class SfTabView : ContentView
{
    readonly VerticalStackLayout _tabs = new();
    double _selectedIndex;

    public ObservableCollection<SfTabItem> Items { get; } = new();
    public Brush IndicatorBackground { get; set; }
    public event EventHandler<TabSelectionChangedEventArgs> SelectionChanged;

    public SfTabView()
    {
        Content = _tabs;
        Items.CollectionChanged += (_, _) =>
        {
            _tabs.Clear();
            foreach (var item in Items)
            {
                _tabs.Add(item);
            }
            MarkSelected();
        };
    }

    public double SelectedIndex
    {
        get => _selectedIndex;
        set
        {
            var oldIndex = _selectedIndex;
            _selectedIndex = value;
            MarkSelected();
            SelectionChanged?.Invoke(this, new TabSelectionChangedEventArgs { NewIndex = value, OldIndex = oldIndex });
        }
    }

    void MarkSelected()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].IsSelected = i == (int)_selectedIndex;
        }
    }
}

public class SfTabItem : ContentView
{
    public static readonly BindableProperty HeaderProperty =
        BindableProperty.Create(nameof(Header), typeof(string), typeof(SfTabItem));

    public string Header
    {
        get => (string)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public bool IsSelected { get; internal set; }

    [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
    public double FontSize { get; set; }

    public Color TextColor { get; set; }
}

public class TabSelectionChangedEventArgs : EventArgs
{
    public double NewIndex { get; set; }
    public double OldIndex { get; set; }
}
