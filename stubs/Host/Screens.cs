// Part of the phone stand-in: draws the current screen as text.
using System.Collections;
using System.Text;
using ItchioInsights.Mobile.Views;
using Syncfusion.Maui.Charts;
using Syncfusion.Maui.ProgressBar;
using Syncfusion.Maui.TabView;

namespace ItchioInsights.Host;

/// <summary>
/// Render heads the text with the page's type and title, lists its toolbar texts, then the content
/// lines, and adds the tab bar only while the page is the root of its navigation stack. Lines walks
/// the element tree recursively. Hidden elements give nothing and known controls give one tagged
/// line. Lists realize each item through its template and number it, and a carousel shows only its
/// current panel. Grid cells of one row, or children of a horizontal stack, share a line joined by
/// " | " when each gives a single line. Shows splits those lines back on " | " and strips the tags
/// to match text case-insensitively.
/// </summary>
public static class Screens
{
    public static string Render(Shell shell)
    {
        var sb = new StringBuilder();
        var page = shell?.CurrentPage;
        if (page is null) return "(no screen)" + Environment.NewLine;
        var name = page.GetType().Name;
        sb.AppendLine(string.IsNullOrEmpty(page.Title) ? $"== {name} ==" : $"== {name}: {page.Title} ==");
        foreach (var item in page.ToolbarItems)
            if (!string.IsNullOrEmpty(item.Text)) sb.AppendLine($"[toolbar] {item.Text}");
        foreach (var line in Lines((page as ContentPage)?.Content)) sb.AppendLine(line);
        if (shell.CurrentItem is TabBar bar && page.Navigation.NavigationStack.Count <= 1)
            sb.AppendLine("[tab bar] " + string.Join(" | ", bar.Items.Select(s =>
                s == bar.CurrentItem ? $"*{TabName(s)}*" : TabName(s))));
        return sb.ToString();
    }

    public static string TabName(ShellSection section) =>
        string.IsNullOrEmpty(section.Title) ? section.CurrentItem?.Route : section.Title;

    /// <summary>True when the element shows the text: in a label, button or image source.</summary>
    public static bool Shows(Element element, string text) =>
        Lines(element).Any(l => l.Split(" | ").Any(p => Strip(p).Equals(text, StringComparison.OrdinalIgnoreCase)));

    static string Strip(string part)
    {
        foreach (var prefix in new[] { "[image] ", "[button] ", "[tile] " })
            if (part.StartsWith(prefix)) return part[prefix.Length..].Trim();
        return part.Trim();
    }

    /// <summary>A data template's view for an item, parented to its list like a realized cell.</summary>
    public static View Realize(ItemsView list, DataTemplate template, object item)
    {
        var view = (View)(template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template).CreateContent();
        view.BindingContext = item;
        view.Parent = list;
        return view;
    }

    static List<string> Lines(Element e)
    {
        var lines = new List<string>();
        if (e is null || e is VisualElement { IsVisible: false }) return lines;
        switch (e)
        {
            case Label label:
                var text = label.FormattedText?.ToString() ?? label.Text;
                if (label.FontFamily == "MaterialIcons") text = "[icon]";
                if (!string.IsNullOrWhiteSpace(text)) lines.Add(text.Trim());
                return lines;
            case Button button:
                if (!string.IsNullOrWhiteSpace(button.Text)) lines.Add($"[button] {button.Text}");
                return lines;
            case InputView field:
                lines.Add($"[field] {(string.IsNullOrEmpty(field.Text) ? "(" + field.Placeholder + ")" : field.Text)}");
                return lines;
            case Image image:
                var source = image.Source switch
                {
                    FileImageSource file => file.File,
                    UriImageSource uri => uri.Uri?.ToString(),
                    _ => null
                };
                if (!string.IsNullOrEmpty(source)) lines.Add($"[image] {source}");
                return lines;
            case InsightsCategoryButtonView tile:
                lines.Add($"[tile] {tile.Text}");
                return lines;
            case ActivityIndicator busy:
                if (busy.IsRunning) lines.Add("[busy]");
                return lines;
            case SfLinearProgressBar:
                lines.Add("[loading]");
                return lines;
            case IndicatorView:
                return lines;
            case CarouselView carousel:
                var panels = carousel.ItemsSource?.Cast<object>().ToList() ?? [];
                if (panels.Count == 0) return lines;
                var at = Math.Clamp(carousel.Position, 0, panels.Count - 1);
                lines.Add($"[panel {at + 1} of {panels.Count}]");
                lines.AddRange(Lines(Realize(carousel, carousel.ItemTemplate, panels[at])));
                return lines;
            case ItemsView list:
                var items = list.ItemsSource?.Cast<object>().ToList() ?? [];
                for (int i = 0; i < items.Count; i++)
                    lines.Add($"{i + 1}. " + string.Join(" | ", Lines(Realize(list, list.ItemTemplate, items[i]))));
                if (items.Count == 0)
                    lines.AddRange(list.EmptyViewTemplate != null
                        ? Lines(Realize(list, list.EmptyViewTemplate, list.EmptyView))
                        : list.EmptyView is View empty ? Lines(empty) : [$"{list.EmptyView}"]);
                return lines;
            case SfTabView tabs:
                lines.Add("[tabs] " + string.Join(" | ", tabs.Items.Select((t, i) =>
                    t.IsSelected ? $"*{i + 1}:{t.Header}*" : $"{i + 1}:{t.Header}")));
                foreach (var tab in tabs.Items.Where(t => t.IsSelected))
                    lines.AddRange(Lines(tab.Content));
                return lines;
            case SfCartesianChart chart:
                foreach (var series in chart.Series)
                {
                    lines.Add($"[chart] {series.Label}");
                    foreach (var point in (series.ItemsSource as IEnumerable ?? Array.Empty<object>()).Cast<object>())
                        lines.Add($"  {Value(point, series.XBindingPath)}: {Value(point, series.YBindingPath)}");
                }
                return lines;
        }
        var children = ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>().ToList();
        if (e is Grid grid)
        {
            foreach (var row in children.OfType<View>().GroupBy(Grid.GetRow).OrderBy(g => g.Key))
                lines.AddRange(Joined(row.OrderBy(Grid.GetColumn).Select(Lines).ToList()));
            return lines;
        }
        var parts = children.Select(Lines).ToList();
        return e is HorizontalStackLayout or StackLayout { Orientation: StackOrientation.Horizontal }
            ? Joined(parts)
            : parts.SelectMany(p => p).ToList();
    }

    /// <summary>Cells of one row share a line when each is a single line.</summary>
    static List<string> Joined(List<List<string>> parts)
    {
        var shown = parts.Where(p => p.Count > 0).ToList();
        return shown.Count > 1 && shown.All(p => p.Count == 1)
            ? [string.Join(" | ", shown.Select(p => p[0]))]
            : shown.SelectMany(p => p).ToList();
    }

    static object Value(object item, string path) =>
        path is null ? item : item?.GetType().GetProperty(path)?.GetValue(item);
}
