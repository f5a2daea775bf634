using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace ItchioInsights.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopTenView : ContentView
    {
        public TopTenView()
        {
            // Builds the layout from the compiled markup; named elements stay null until then.
            InitializeComponent();
        }
    }
}
