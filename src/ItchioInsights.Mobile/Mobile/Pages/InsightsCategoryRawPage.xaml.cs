/*
 * Logs a page view, loads the view model, binds it, and then sets the page title to the header of
 * the distribution for the selected tab, so Setup must finish before the title is read.
 */
using ItchioInsights.Interfaces;
using ItchioInsights.ViewModels;
using Syncfusion.Maui.TabView;

namespace ItchioInsights.Mobile.Pages;

public partial class InsightsCategoryRawPage : ContentPage
{
    // **************  VARIABLES  ***********************

    private readonly IAnalyticsService _analytics;
    private readonly InsightsCategoryRawViewModel _viewModel;

    // **************  CONSTRUCTORS / OVERRIDE  **********

    public InsightsCategoryRawPage(IAnalyticsService analyticsService,
        InsightsCategoryRawViewModel viewModel)
    {
        _analytics = analyticsService;
        _viewModel = viewModel;
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        await _analytics.TrackEventAsync("PAGE_INSIGHTS_RAW", null);

        base.OnAppearing();
        // Awaiting Setup before binding means bindings and UpdateTitle see loaded distributions.
        await _viewModel.Setup();
        this.BindingContext = _viewModel;
        UpdateTitle();
    }

    protected override bool OnBackButtonPressed()
    {
        Shell.Current.Navigation.PopAsync();

        // Returning true tells the platform the back press was handled here.
        return true;
    }
    private void TabView_SelectionChanged(object sender, TabSelectionChangedEventArgs e)
    {
        UpdateTitle();
    }

    void UpdateTitle()
    {
        double index = tabView.SelectedIndex;
        // The first header is the default when no tab is selected; First throws if
        // RawDistributions is empty.
        Title = _viewModel.RawDistributions.First().Header;
        foreach (SfTabItem item in tabView.Items)
        {
            if (item.IsSelected)
            {
                if (index >= 0.0 )
                {
                    // The tab index selects the distribution, so SelectedIndex 2 gives
                    // RawDistributions[2].Header.
                    Title = _viewModel.RawDistributions[(int)index].Header;
                    break;
                }
            }
        }
    }
}
