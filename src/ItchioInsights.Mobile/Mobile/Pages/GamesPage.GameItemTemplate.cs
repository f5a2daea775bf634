/*
 * Builds each row of the games list in code: a full-row button, tinted per app theme, sends the
 * row's game to the list's GameTappedCommand, and a cover image, title and classification labels
 * and a separator lie over it. Sizes, colours, margins and styles come from the application's
 * resources by key, and FindResource gives null for a missing key, so the casts to double or
 * Thickness would then throw.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace ItchioInsights.Mobile.Pages
{
	public partial class GamesPage
	{
		private sealed partial class GameItemTemplate
		{
			/// <summary>
			/// GamesPage wraps this method in the DataTemplate of its games CollectionView, so it
			/// runs once for each row created and every row gets its own controls; the bindings
			/// below read the row's BindingContext, which is one game.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var layout = new Grid
				{
					HeightRequest = (double)FindResource("szLargeXX"),
				};
				layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				var tapArea = new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
				};
				// Spanning both columns makes the whole row tappable; the cover, details and
				// separator added later are drawn above it but are InputTransparent, so taps still
				// reach the button.
				Grid.SetColumnSpan(tapArea, 2);

				var tapButton = new Button();
				tapButton.SetAppThemeColor(VisualElement.BackgroundColorProperty,
					(Color)FindResource("clrBackgroundLight"),
					(Color)FindResource("clrBackgroundDark"));
				// The row's BindingContext is the game, so the command is looked up on the nearest
				// ancestor CollectionView's BindingContext, and the "." binding passes the game
				// itself as the command parameter.
				tapButton.SetBinding(Button.CommandProperty,
					new Binding("BindingContext.GameTappedCommand",
						source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(CollectionView))));
				tapButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
				tapButton.HorizontalOptions = LayoutOptions.FillAndExpand;
				tapButton.VerticalOptions = LayoutOptions.FillAndExpand;
				tapArea.Children.Add(tapButton);
				layout.Children.Add(tapArea);

				var coverFrame = new Frame
				{
					BackgroundColor = Colors.White,
					CornerRadius = 4f,
					HasShadow = false,
					IsClippedToBounds = true,
					InputTransparent = true,
					Margin = (Thickness)FindResource("Small"),
					HeightRequest = (double)FindResource("szMedium"),
					WidthRequest = (double)FindResource("szMedium"),
				};

				var cover = new Image
				{
					Aspect = Aspect.AspectFill,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
				};
				cover.SetBinding(Image.SourceProperty, new Binding("CoverUrl"));
				cover.HeightRequest = (double)FindResource("szMedium");
				cover.WidthRequest = (double)FindResource("szMedium");
				coverFrame.Content = cover;
				layout.Children.Add(coverFrame);

				var details = new Grid
				{
					Padding = new Thickness((double)FindResource("szTiny")),
					BackgroundColor = Colors.Transparent,
					InputTransparent = true,
				};
				Grid.SetColumn(details, 1);

				var detailsStack = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.Center,
				};

				var titleLabel = new Label
				{
					Style = (Style)FindResource("stlPrimaryLabel"),
					FontAttributes = FontAttributes.Bold,
				};
				titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
				titleLabel.FontSize = IdiomFontSize();
				detailsStack.Children.Add(titleLabel);

				var classificationLabel = new Label
				{
					Style = (Style)FindResource("stlPrimaryLabel"),
					FontAttributes = FontAttributes.Bold,
				};
				classificationLabel.SetBinding(Label.TextProperty, new Binding("Classification"));
				// The same resource is given for light and dark, so this colour stays fixed when
				// the theme changes.
				classificationLabel.SetAppThemeColor(Label.TextColorProperty,
					(Color)FindResource("clrPrimary"),
					(Color)FindResource("clrPrimary"));
				classificationLabel.FontSize = IdiomFontSize();
				detailsStack.Children.Add(classificationLabel);

				details.Children.Add(detailsStack);
				layout.Children.Add(details);

				var separator = new Grid
				{
					HeightRequest = 1d,
					InputTransparent = true,
				};
				Grid.SetColumnSpan(separator, 2);
				separator.SetAppThemeColor(VisualElement.BackgroundColorProperty,
					(Color)FindResource("clrBackgroundGrey"),
					(Color)FindResource("clrBackgroundDarkish"));
				// With no row definitions the row grid has a single row, so a 1-unit-high grid
				// aligned to End draws a line along the row's bottom edge.
				separator.VerticalOptions = LayoutOptions.End;
				layout.Children.Add(separator);

				return layout;
			}

			private static object FindResource(string key)
			{
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
					return value;
				return null;
			}

			private static double IdiomFontSize()
			{
				// Phones get the Small named label size; every other idiom, such as tablet or
				// desktop, gets Medium.
				return DeviceInfo.Idiom == DeviceIdiom.Phone
					? Device.GetNamedSize(NamedSize.Small, typeof(Label))
					: Device.GetNamedSize(NamedSize.Medium, typeof(Label));
			}
		}
	}
}
