/*
 * Builds GamesPage from its markup alone, setting neither the item templates nor the services.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Shapes;


namespace ItchioInsights.Mobile.Pages;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GamesPage : ContentPage
{
    public GamesPage()
    {
        InitializeComponent();
    }
}
