/*
 * Navigates Shell by page type, using each class name as its route, so a route with that name must
 * exist before GoTo or SwapTo can target the page.
 */
using Microsoft.Maui.Controls;
using ItchioInsights.Interfaces;

namespace ItchioInsights.Services;

public class AppNavigationService : IAppNavigationService
{
    public async Task GoTo<T>(IDictionary<string, object> routeParameters = null) where T : ContentPage
    {
        await NavigateToAsync($"/{typeof(T).Name}", routeParameters);
    }

    /// <summary>
    /// The double-slash prefix makes Shell replace the navigation stack with the target, so back
    /// navigation does not return to the previous page.
    /// </summary>
    public async Task SwapTo<T>(IDictionary<string, object> routeParameters = null) where T : ContentPage
    {
        await NavigateToAsync($"//{typeof(T).Name}", routeParameters);
    }

    public void RegisterRelativeRoute<T>() where T : ContentPage
    {
        Routing.RegisterRoute(typeof(T).Name, typeof(T));
    }

    public async Task PopAsync()
    {
        await Shell.Current?.Navigation?.PopAsync();
    }

    private async Task NavigateToAsync(string route, IDictionary<string, object> routeParameters = null)
    {
        if (routeParameters == null)
        {
            await Shell.Current.GoToAsync(route);
        }
        else
        {
            await Shell.Current.GoToAsync(route, routeParameters);
        }
    }
}
