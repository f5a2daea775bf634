/*
 * Chooses the first screen at startup: when the stored current session id resolves to a session
 * the app swaps to the games page, otherwise to onboarding. With no commands, SetupCommands
 * completes at once.
 */
using System;
using System.Threading.Tasks;
using ItchioInsights.Interfaces;
using ItchioInsights.Mobile.Pages;
using Microsoft.Maui.Controls;

namespace ItchioInsights.ViewModels;

public class SplashViewModel : BaseViewModel
{
    public SplashViewModel(ISessionService sessionService, IAppNavigationService navigationService, IAnalyticsService analyticsService, IAppRatingService appRatingService, ICacheService cacheService, IBrowserService browserService) : base(sessionService, navigationService, analyticsService, appRatingService, cacheService, browserService)
    {

    }

    public override async Task Setup()
    {
        // The stored session is only looked up here; nothing in this method activates it.
        string sessionId = this._session.GetCurrentSessionId();
        var currentSession = this._session.GetSession(sessionId);
        if (currentSession != null)
        {
            await _navigation.SwapTo<GamesPage>();
        }
        else
        {
            await _navigation.SwapTo<OnboardingPage>();
        }
    }

    protected override async Task SetupCommands()
    {
        await Task.CompletedTask;
    }
}
