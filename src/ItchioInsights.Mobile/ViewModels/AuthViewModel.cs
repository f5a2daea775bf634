/*
 * Starts itch.io authorization. Unless the command parameter says a code is already in hand, it
 * opens the OAuth authorize page in a browser; it then swaps to LoginPage.
 */
using System.Windows.Input;
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;

namespace ItchioInsights.ViewModels;

public class AuthViewModel : BaseViewModel
{
    public AuthViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) : base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
    {
    }

    private bool _authToken;
    public bool AuthToken
    {
        get => _authToken;
        set
        {
            _authToken = value;
            OnPropertyChanged(nameof(AuthToken));
        }
    }

    public ICommand RedirectToAuth { get; set; }

    public async void OnRedirectToAuth(object? alreadyHaveCode)
    {
        await _analytics.TrackEventAsync("USER_ACTION_OAUTH");
        // The parameter is read with bool.Parse, so it must be null or a string such as "true" or
        // "False"; for example, "true" skips the browser and goes straight to LoginPage.
        if (alreadyHaveCode is null || !bool.Parse(alreadyHaveCode as string))
        {
            // The implicit-grant URL asks for a token directly and uses the out-of-band redirect,
            // so itch.io shows the result instead of redirecting into the app.
            var opened = await _browser.Open(
                "https://itch.io/user/oauth?client_id=YOUR_ITCHIO_CLIENT_ID&scope=profile:games+profile:me&response_type=token&redirect_uri=urn:ietf:wg:oauth:2.0:oob");

            if (!opened)
            {
                await Shell.Current.DisplayAlert("Authorization",
                    "Couldn't start the Itch.io Insights Authorization Flow. Please, make sure to have a browser installed.",
                    "OK");
                return;
            }
        }

        await _navigation.SwapTo<LoginPage>();
    }

    public override Task Setup()
    {
        return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
        RedirectToAuth = new Command(OnRedirectToAuth);
        return Task.CompletedTask;
    }
}
