/*
 * Builds the single MauiApp instance: registers the Syncfusion license, wires the App root, the
 * community toolkit and the Syncfusion handlers, maps font files to aliases and fills the DI
 * container. Every page, view model and service is registered as a singleton, so each resolves to
 * one shared instance for the life of the process and keeps its state between navigations.
 * Services reach each other only through these registrations; for example, MetricsService receives
 * the shared HttpClient, storage and analytics.
 */
using ItchioInsights.Extensions;
using ItchioInsights.Interfaces;
using ItchioInsights.Services;
using ItchioInsights.ViewModels;
using Microsoft.Extensions.Logging;

using ItchioInsights.Mobile.Pages;
using CommunityToolkit.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using Plugin.Maui.AppRating;
using Syncfusion.Maui.Core.Hosting;
using Syncfusion.Licensing;

namespace ItchioInsights;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {

        // Registered before the builder runs, so the license is in place before
        // ConfigureSyncfusionCore and before any Syncfusion control is created.
        SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
        var builder = MauiApp.CreateBuilder(true);
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .ConfigureSyncfusionCore()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                fonts.AddFont("MaterialIconsRegular.ttf", "MaterialIcons");
                fonts.AddFont("FA5BrandsRegular400.otf", "FABrands");
                fonts.AddFont("FA5Regular400.otf", "FA");
                fonts.AddFont("FA5Regular900.otf", "FASolid");
                fonts.AddFont("metropolis.regular.otf", "Metropolis");
            })
            .ConfigureServices(services =>
            {
                services.AddSingleton<AboutPage>();
                services.AddSingleton<InsightsCategoryTopTenPage>();
                services.AddSingleton<InsightsCategoryRawPage>();
                services.AddSingleton<InsightsCategoryBinaryPage>();
                services.AddSingleton<InsightsSelectionPage>();
                services.AddSingleton<InsightsPage>();
                services.AddSingleton<GameDetailsPage>();
                services.AddSingleton<GamesPage>();
                services.AddSingleton<LoginPage>();
                services.AddSingleton<AuthPage>();
                services.AddSingleton<OnboardingPage>();
                services.AddSingleton<SplashPage>();
                services.AddSingleton<AboutViewModel>();
                services.AddSingleton<InsightsCategoryTopTenViewModel>();
                services.AddSingleton<InsightsCategoryRawViewModel>();
                services.AddSingleton<InsightsCategoryBinaryViewModel>();
                services.AddSingleton<InsightsSelectionViewModel>();
                services.AddSingleton<InsightsViewModel>();
                services.AddSingleton<GameDetailsViewModel>();
                services.AddSingleton<GamesViewModel>();
                services.AddSingleton<LoginViewModel>();
                services.AddSingleton<AuthViewModel>();
                services.AddSingleton<OnboardingViewModel>();
                services.AddSingleton<SplashViewModel>();
                // One HttpClient instance is shared by every service that asks for it.
                services.AddSingleton<HttpClient>();
                services.AddSingleton<IBrowserService, BrowserService>();
                // The plugin's default instance is registered as is, rather than constructed by
                // the container.
                services.AddSingleton<IAppRating>(AppRating.Default);
                services.AddSingleton<ICacheService, CacheService>();
                services.AddSingleton<ISessionService, SessionService>();
                services.AddSingleton<IStorageService, StorageService>();
                services.AddSingleton<IMetricsService, MetricsService>();
                services.AddSingleton<IAppRatingService, AppRatingService>();
                services.AddSingleton<IAppNavigationService, AppNavigationService>();
                // SentryAnalyticsService configures Serilog only in Initialize, so until that is
                // called its Log calls go to Serilog's default silent logger and are dropped.
                services.AddSingleton<IAnalyticsService, SentryAnalyticsService>();
            });

        return builder.Build();
    }
}
