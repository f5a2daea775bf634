// =============================================================================
// Mobile > Views > TopTenView.xaml.cs
// =============================================================================

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ItchioInsights.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopTenView : ContentView
    {
        /// <summary>
        /// InitializeComponent loads TopTenView.xaml: the ranked list of the DataPointCollection
        /// in the inherited BindingContext.
        /// </summary>
        public TopTenView()
        {
            // Builds the layout from the compiled markup; named elements stay null until then.
            InitializeComponent();
        }
    }
}

// =============================================================================
/* TopTenView.xaml.cs */
