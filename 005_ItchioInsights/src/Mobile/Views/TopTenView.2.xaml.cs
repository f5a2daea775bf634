// =============================================================================
// Mobile > Views > TopTenView.xaml.cs
// =============================================================================
// Dummy class for TopTenView.
// -----------------------------------------------------------------------------

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ItchioInsights.Mobile.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class TopTenView : ContentView
	{
    /// <summary>
    /// InitializeComponent loads TopTenView.xaml, which declares no child elements, so this view
    /// renders empty.
    /// </summary>
    public TopTenView()
		{
			InitializeComponent();
    }
  }
}

// =============================================================================
/* TopTenView.xaml.cs */
