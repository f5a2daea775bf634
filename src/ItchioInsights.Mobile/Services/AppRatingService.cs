/*
 * Forwards rating requests to the injected plugin instance, which the container supplies as
 * AppRating.Default, to show the in-app rating prompt.
 */
using Plugin.Maui.AppRating;
using ItchioInsights.Interfaces;

namespace ItchioInsights.Services;

public class AppRatingService : IAppRatingService
{
    private IAppRating _iAppRating;

    public AppRatingService(IAppRating appRating)
    {
        _iAppRating = appRating;
    }

    public async Task Show()
    {
        await _iAppRating.PerformInAppRateAsync(false);
    }
}
