// Stand-in for Syncfusion.Maui.Core's hosting (a paid package no registry serves here). The
// stand-in controls need no handlers, so there is nothing to register.
namespace Syncfusion.Maui.Core.Hosting;

public static class SyncfusionCoreExtensions
{
    public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder)
    {
        return builder;
    }
}
