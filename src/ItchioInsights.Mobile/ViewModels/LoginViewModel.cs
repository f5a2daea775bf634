/*
 * Signs a user in with an authorization token: the login command first tries to reactivate a
 * stored session for that token, otherwise asks Client for the user's profile and creates and
 * activates a session from it, then swaps to the games page. Every path that does not navigate
 * ends in an error alert, which reports being offline when the device lacks internet access and
 * otherwise calls the token invalid. IsBusy keeps both commands from running during a login, and
 * Setup clears the token and busy flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dev.Nordadex.Itchio;
using ItchioInsights.Extensions;
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;

namespace ItchioInsights.ViewModels;

public class LoginViewModel : BaseViewModel
{
    public LoginViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) : base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
    {

    }
    private string _authorizationToken;
    /// <summary>
    /// Raises a change notification on every set, so a binding can feed the typed token back here.
    /// </summary>
    public string AuthorizationToken
    {
        get => this._authorizationToken;
        set
        {
            this._authorizationToken = value;
            this.OnPropertyChanged(nameof(this.AuthorizationToken));
        }
    }

    public Command LoginCommand { get; private set; }
    public Command BackCommand { get; private set; }

    private async void OnLoginClicked(object obj)
    {
        if (IsBusy) { return; }
        IsBusy = true;
        await Task.Delay(100);
        string alertText;
        try
        {

            // A non-null session means this token is already stored; if ActivateSession then
            // returns false, control falls through to the profile request below.
            if (_session.GetSession(AuthorizationToken) != null)
            {
                //Session exist
                var activated = _session.ActivateSession(AuthorizationToken);
                if (activated)
                {
                    await _navigation.SwapTo<GamesPage>();
                    return;
                }
            }

            var api = new Client(AuthorizationToken);
            var request = await api.getUserProfile();
            // An unsuccessful request throws nothing here, so control goes straight to the alert
            // with the invalid-token or offline message.
            if (request.Success)
            {
                try
                {
                    // Creating and activating are separate steps; false from either skips
                    // navigation and ends in the alert.
                    var created = _session.CreateSession(AuthorizationToken, request.Value);
                    if (created)
                    {
                        var activated = _session.ActivateSession(AuthorizationToken);
                        if (activated)
                        {
                            await _navigation.SwapTo<GamesPage>();
                            return;
                        }
                    }

                }
                catch (Exception sessionCreationEx)
                {
                    // Exceptions from session creation are tracked here and not rethrown, so the
                    // outer handler never sees them and the user still gets the alert.
                    var meta = new Dictionary<string, string>
                    {
                        {"SOURCE", "LoginViewModel"}
                    };
                    await _analytics.TrackExceptionAsync(sessionCreationEx, meta);
                    // Session creation failed
                }
            }
        }
        catch (Exception ex)
        {
            // Catches failures from the session lookup, the client or the profile request.
            var meta = new Dictionary<string, string>
            {
                {"SOURCE", "LoginViewModel"}
            };
            await _analytics.TrackExceptionAsync(ex, meta);
        }

        // if we reach that point, something wrong happened
        alertText = "Invalid Authorization Token.";
        // Network state is checked only after a failure, so an offline device reports that rather
        // than blaming the token.
        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
        {
            alertText = "You're offline.";
        }

        await Shell.Current?.DisplayAlert("Error", alertText, "OK")!;
        // Clearing the flag after the alert lets the user retry with another token.
        IsBusy = false;

    }


    private async void OnBackClicked(object obj)
    {

        if (IsBusy) { return; }
        // Returns to the authentication page; the IsBusy check above blocks this while a login is
        // running.
        await _navigation.SwapTo<AuthPage>();
    }

    #region Overrides

    public override Task Setup()
    {
        IsBusy = false;
        // Resetting here means each visit starts with an empty token.
        AuthorizationToken = string.Empty;


        return Task.CompletedTask;
    }

    protected override Task SetupCommands()
    {
        // Commands are created here rather than in the constructor, so both are null until
        // SetupCommands runs.
        LoginCommand = new Command(OnLoginClicked);
        BackCommand = new Command(OnBackClicked);
        return Task.CompletedTask;
    }

    #endregion
}
