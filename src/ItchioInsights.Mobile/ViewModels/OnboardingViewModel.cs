/*
 * Drives the onboarding carousel: Setup fills three panels, each pairing an image name with a
 * caption, and the item-changed command sets ReachedCarouselEnd when the carousel's current item
 * is the last one in its source. GoToAuth swaps to the authentication page. Errors while reading
 * the carousel go to analytics instead of being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Extensions;
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;
using ItchioInsights.Models;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace ItchioInsights.ViewModels;

public class OnboardingViewModel : BaseViewModel
{
    public OnboardingViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) : base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
    {

    }

    public ObservableCollection<OnboardingPagePanel> Panels { get; set; }

    private bool _reachedCarouselEnd = false;
    /// <summary>
    /// Bound flag that turns true on the final panel and back to false when the user swipes
    /// earlier.
    /// </summary>
    public bool ReachedCarouselEnd
    {
        get => this._reachedCarouselEnd;
        set
        {
            this._reachedCarouselEnd = value;
            this.OnPropertyChanged(nameof(this.ReachedCarouselEnd));
        }
    }

    public Command GoToAuth { get; set; }
    public Command CarouselItemChangedCommand { get; set; }

    private async void OnGoToAuth()
    {
        await _navigation.SwapTo<AuthPage>();
    }


    private async void OnCarouselItemChangedCommand(object parameter)
    {
        // Reads carousel properties and raises a bound property change, so the work runs on the
        // main thread.
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            try
            {
                // A parameter that is not a CarouselView leaves carousel null, and the loop below
                // then throws into the catch.
                CarouselView? carousel = parameter as CarouselView;
                object? lastItem = null;
                // ItemsSource is a plain IEnumerable with no count or indexer, so the loop walks
                // it to the end; with the three panels, lastItem ends as the third.
                foreach (var item in carousel.ItemsSource)
                {
                    lastItem = item;
                }
                // An empty source leaves lastItem null, and the flag keeps its previous value.
                if (lastItem == null) { return; }
                // Both sides are typed object, so == compares references: true only when the
                // current panel is that same third instance.
                ReachedCarouselEnd = carousel.CurrentItem == lastItem;
            }
            catch (Exception ex)
            {
                var meta = new System.Collections.Generic.Dictionary<string, string>
                {
                    {"SOURCE", "OnboardingViewModel"}
                };
                // The lambda is synchronous, so the tracking task is started but not awaited.
                _analytics.TrackExceptionAsync(ex, meta);
            }
        });
    }

    public override Task Setup()
    {
        // Order sets the carousel order, and the last entry decides when ReachedCarouselEnd
        // becomes true.
        this.Panels = new ObservableCollection<OnboardingPagePanel>()
        {
            new("img_logo_colored", "Welcome to Itch.io Insights!"),
            new("pie_2", "Itch.io Insights provides useful data, allowing Developers and Creators to make informed choices."),
            new("pie", "Itch.io Insights presents rich and detailed information about your creations on the Itch.io Platform."),
        };

        return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
        GoToAuth = new Command(OnGoToAuth);
        CarouselItemChangedCommand = new Command(OnCarouselItemChangedCommand);

        return Task.CompletedTask;
    }
}
