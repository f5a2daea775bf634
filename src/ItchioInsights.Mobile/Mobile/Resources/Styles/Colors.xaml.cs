/*
 * Loads the companion XAML markup for this partial class when a Colors instance is created.
 */
using Xamarin.Forms;

namespace ItchioInsights.Mobile.Resources.Styles
{
    public partial class Colors
    {
        public Colors()
        {
            InitializeComponent();
        }
    }
}
