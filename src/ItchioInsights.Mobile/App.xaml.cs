using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;

namespace ItchioInsights;

public class App : Microsoft.Maui.Controls.Application
{
    // Constructor with a single parameter for IServiceProvider
    public App(IServiceProvider services)
    {
        InitializeComponent();

        // Resolve the analytics service from the service provider
        var analyticsService = services.GetService<IAnalyticsService>();

        // Initialize the AnalyticsService
        analyticsService.Initialize();
    }

    // Override the CreateWindow method to create a new window with the AppShell
    protected override Microsoft.Maui.Controls.Window CreateWindow(IActivationState activationState)
    {
        var services = activationState.Context.Services;
        var navigationService = services.GetService<IAppNavigationService>();
        var sessionService = services.GetService<ISessionService>();
        return new Microsoft.Maui.Controls.Window(new AppShell(navigationService, sessionService));
    }

    // Merges the shared style dictionaries into the application resources
    private void InitializeComponent()
    {
        var resourcePaths = new[]
        {
            "Resources/Styles/Colors.xaml",
            "Resources/Styles/Numbers.xaml",
            "Resources/Styles/Sizes.xaml",
            "Resources/Styles/Strings.xaml",
            "Resources/Styles/Styles.xaml",
            "Resources/Styles/Thickness.xaml"
        };

        var resources = new ResourceDictionary();
        Resources = resources;
        foreach (var resourcePath in resourcePaths)
        {
            var dictionary = new ResourceDictionary();
            ResourceDictionaryHelpers.LoadFromSource(
                dictionary,
                new Uri(resourcePath + ";assembly=ItchioInsights.Mobile", UriKind.RelativeOrAbsolute),
                resourcePath,
                typeof(App).Assembly,
                null);
            resources.MergedDictionaries.Add(dictionary);
        }
    }
}
