/*
 * Builds the games page's empty-state view in code: an icon label, an "Empty" label and a smaller
 * "Pull To Refresh" hint, stacked vertically and wrapped in an outer stack. Label styles are
 * fetched by key, first from the page's resources and then from the application's.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ItchioInsights.Mobile.Pages
{
    public partial class GamesPage : ContentPage
    {
        /// <summary>
        /// Creates a new view tree on every call; nothing is cached.
        /// </summary>
        private object LoadEmptyViewTemplate()
        {
            // This inner stack centers and expands vertically, so the three labels sit mid-height
            // inside the outer wrapper.
            var emptyViewContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var iconLabel = new Label();
            iconLabel.SetValue(Label.FontFamilyProperty, "MaterialIcons");
            iconLabel.SetValue(Label.FontSizeProperty, Device.GetNamedSize(NamedSize.Large, typeof(Label)));
            iconLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
            iconLabel.SetValue(Label.TextProperty, "\uE86A");
            emptyViewContent.Children.Add(iconLabel);

            var emptyLabel = new Label();
            // If the key is found nowhere, the style is set to null and the label keeps default
            // styling.
            emptyLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("stlPrimaryCenteredLabel"));
            emptyLabel.SetValue(Label.TextProperty, "Empty");
            emptyViewContent.Children.Add(emptyLabel);

            var pullToRefreshLabel = new Label();
            pullToRefreshLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("stlPrimaryCenteredLabel"));
            // A locally set size takes precedence over the style's, so the hint renders smaller
            // than the "Empty" label.
            pullToRefreshLabel.SetValue(Label.FontSizeProperty, Device.GetNamedSize(NamedSize.Small, typeof(Label)));
            pullToRefreshLabel.SetValue(Label.TextProperty, "Pull To Refresh");
            emptyViewContent.Children.Add(pullToRefreshLabel);

            var emptyView = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            emptyView.Children.Add(emptyViewContent);
            return emptyView;
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a page-level key shadows an application-level
            // one with the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            // A key missing from both dictionaries yields null rather than an exception.
            return null;
        }
    }
}
