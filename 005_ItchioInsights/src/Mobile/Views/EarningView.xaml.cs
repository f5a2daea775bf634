using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ItchioInsights.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EarningView : ContentView
    {
        public EarningView()
        {
            // Builds the grid; its labels bind to Currency and Amount from the inherited
            // BindingContext.
            InitializeComponent();
        }
    }
}
