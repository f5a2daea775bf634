/*
 * Android entry point for the MAUI app: the runtime builds it from a JNI handle, and CreateMauiApp
 * hands startup to MauiProgram's shared builder.
 */
using Android.App;
using Android.Runtime;
using Android.Content;
using Microsoft.Maui.Hosting;

#pragma warning disable CA1416

namespace ItchioInsights
{
    [Application]
    public class MainApplication : MauiApplication
    {
        public MainApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        protected override MauiApp CreateMauiApp()
        {
            return MauiProgram.CreateMauiApp();
        }
    }
}
