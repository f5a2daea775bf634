/*
 * Android launcher activity hosting the MAUI app; it handles the listed configuration changes
 * itself instead of being recreated, and each OnCreate overload runs the shared hook before base
 * creation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace ItchioInsightsMAUI
{
    [Activity(Theme = "@style/MyTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
    public class MainActivity : MauiAppCompatActivity
    {
        private void OnCreateShared()
        {
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            // Runs before base.OnCreate, so anything set here is in place before MAUI builds the
            // app.
            OnCreateShared();
            base.OnCreate(savedInstanceState);
        }

        public override void OnCreate(Bundle savedInstanceState, Android.OS.PersistableBundle persistentState)
        {
            // Same order as the single-bundle overload, so both entry points behave alike.
            OnCreateShared();
            base.OnCreate(savedInstanceState, persistentState);
        }
    }
}
