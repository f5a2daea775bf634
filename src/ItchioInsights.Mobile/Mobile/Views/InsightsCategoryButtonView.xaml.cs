/*
 * Backs a reusable MAUI content view whose colour, icon, text, description and tap action come
 * from the host page through five bindable properties. Each CLR property only wraps GetValue and
 * SetValue on its static BindableProperty, so values set in XAML, in code or by data binding all
 * land in the same store.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace ItchioInsights.Mobile.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class InsightsCategoryButtonView : ContentView
{
    public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof (Color), typeof (Color), typeof (InsightsCategoryButtonView), Colors.Black, BindingMode.TwoWay);
    /// <summary>
    /// The no-op Command default is built once in this static initializer, so every instance that
    /// never sets Command shares that one object.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof (Command), typeof (Command), typeof (InsightsCategoryButtonView), new Command(() => { }), BindingMode.TwoWay);
    public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof (Icon), typeof (string), typeof (InsightsCategoryButtonView), "", BindingMode.TwoWay);
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof (Text), typeof (string), typeof (InsightsCategoryButtonView), "", BindingMode.TwoWay);
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof (Description), typeof (string), typeof (InsightsCategoryButtonView), "", BindingMode.TwoWay);

    public Color Color
    {
      get => (Color) this.GetValue(InsightsCategoryButtonView.ColorProperty);
      set => this.SetValue(InsightsCategoryButtonView.ColorProperty, value);
    }

    public Command Command
    {
      get => (Command) this.GetValue(InsightsCategoryButtonView.CommandProperty);
      set => this.SetValue(InsightsCategoryButtonView.CommandProperty, value);
    }

    public string Icon
    {
      get => (string) this.GetValue(InsightsCategoryButtonView.IconProperty);
      set => this.SetValue(InsightsCategoryButtonView.IconProperty, value);
    }

    public string Text
    {
      get => (string) this.GetValue(InsightsCategoryButtonView.TextProperty);
      set => this.SetValue(InsightsCategoryButtonView.TextProperty, value);
    }

    public string Description
    {
      get => (string) this.GetValue(InsightsCategoryButtonView.DescriptionProperty);
      set => this.SetValue(InsightsCategoryButtonView.DescriptionProperty, value);
    }

    /// <summary>
    /// InitializeComponent builds the child controls from this view's XAML, which the
    /// XamlCompilation attribute compiles at build time.
    /// </summary>
    public InsightsCategoryButtonView() => this.InitializeComponent();
}
