using Microsoft.Maui.Controls.Xaml;

namespace ItchioInsights.Mobile.Views
{
    /// <summary>
    /// Renders a list of key value pairs as a bar chart.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarsChartView : ContentView
    {
        public BarsChartView()
        {
            // Loads the XAML; ChartHeight, DataPoints and Header resolve against the inherited
            // BindingContext.
            InitializeComponent();
        }
    }
}
