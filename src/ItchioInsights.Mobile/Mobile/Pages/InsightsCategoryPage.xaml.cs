/*
 * Xamarin.Forms page showing category distribution insights. Each time it appears, it keeps any
 * existing view model or builds one from ShortTermMemory.CategoryDistributions, logs a page event
 * and shows ads. Back presses go to the InsightsPage route.
 */
using ItchioInsights.Mobile.Services;
using ItchioInsights.Services;
using ItchioInsights.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ItchioInsights.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InsightsCategoryPage : ContentPage
    {
        public const string ROUTE = nameof(InsightsCategoryPage);
        public const string ROUTE_RELATIVE = "/" + ROUTE;
        /// <summary>
        /// Two leading slashes, giving "//InsightsCategoryPage".
        /// </summary>
        public const string ROUTE_ABSOLUTE = "/" + ROUTE_RELATIVE;

        public InsightsCategoryPage()
        {
            InitializeComponent();
            // Removing the handler first keeps it attached once.
            Appearing -= InsightsCategoryPage_Appearing;
            Appearing += InsightsCategoryPage_Appearing;
        }

        void InsightsCategoryPage_Appearing(object sender, EventArgs e)
        {
            // An existing view model is reused, so distributions are read only on first
            // appearance.
            BindingContext = (BindingContext as InsightsCategoryViewModel) ?? new InsightsCategoryViewModel(ShortTermMemory.CategoryDistributions);

            AppCenterAnalyticsManager.addPageAppearedEvent(AppCenterAnalyticsManager.Events.Pages.INSIGHTS_DETAILS);
            AdsManager.showAds();
        }

        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync("//InsightsPage");
            // True stops the default back navigation.
            return true;
        }
    }
}
