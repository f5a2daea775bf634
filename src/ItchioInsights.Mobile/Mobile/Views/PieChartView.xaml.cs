/*
 * Builds a content view whose layout is defined in its XAML file, which is compiled at build time
 * and loaded when the view is constructed.
 */
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ItchioInsights.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PieChartView : ContentView
    {
        #region Constructor
        public PieChartView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
