/*
 * Logs an analytics event each time the page appears, prepares its injected view model before
 * binding to it, and keeps the page title in step with the selected tab by showing the matching
 * binary distribution's header.
 */
using System.Linq;
using ItchioInsights.Interfaces;
using ItchioInsights.Models;
using ItchioInsights.ViewModels;
using Microsoft.Maui.Controls.Xaml;
using Serilog;
using Syncfusion.Maui.TabView;

namespace ItchioInsights.Mobile.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class InsightsCategoryBinaryPage : ContentPage
{
    private readonly IAnalyticsService _analytics;

    private readonly InsightsCategoryBinaryViewModel _viewModel;

    public InsightsCategoryBinaryPage(IAnalyticsService analyticsService, InsightsCategoryBinaryViewModel viewModel)
    {
        _analytics = analyticsService;
        _viewModel = viewModel;
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        await _analytics.TrackEventAsync("PAGE_INSIGHTS_BINARY");
        base.OnAppearing();

        // Setup is awaited before BindingContext is assigned, so bindings only attach to prepared
        // data.
        await _viewModel.Setup();
        BindingContext = _viewModel;

        UpdateTitle();
    }

    protected override bool OnBackButtonPressed()
    {
        Shell.Current.Navigation.PopAsync();
        // Returning true stops the default back handling; the pop above is not awaited.
        return true;
    }

    private void TabView_SelectionChanged(object? sender, TabSelectionChangedEventArgs e)
    {
        UpdateTitle();
    }

    private void UpdateTitle()
    {
        var selectedIndex = tabView.SelectedIndex;
        // The first header is the fallback title; First throws if BinaryDistributions is empty.
        Title = _viewModel.BinaryDistributions.First().Header;

        foreach (var tabItem in tabView.Items)
        {
            if (!tabItem.IsSelected) continue;
            if (selectedIndex >= 0)
            {
                // Tab position maps directly to list position, so SelectedIndex 2 shows
                // BinaryDistributions[2].Header.
                Title = _viewModel.BinaryDistributions[(int)selectedIndex].Header;
            }
            break;
        }
    }
}
