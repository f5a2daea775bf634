/*
 * A MAUI content view whose layout is declared in XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ItchioInsights.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EarningView : ContentView
    {
        public EarningView()
        {
            // Loads the compiled XAML layout into this view.
            InitializeComponent();
        }
    }
}
