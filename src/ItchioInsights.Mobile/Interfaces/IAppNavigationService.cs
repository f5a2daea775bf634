/*
 * Contract for navigating between ContentPage types with optional route parameters, plus
 * registering relative routes and popping back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace ItchioInsights.Interfaces;

public interface IAppNavigationService
{
    Task GoTo<T>(IDictionary<string, object> routeParameters = null) where T : ContentPage;

    Task SwapTo<T>(IDictionary<string, object> routeParameters = null) where T : ContentPage;

    void RegisterRelativeRoute<T>() where T : ContentPage;

    Task PopAsync();
}
