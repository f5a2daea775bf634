// Stand-in for Plugin.Maui.AppRating: the store's in-app rating can't be had here, so the
// request is reported on standard output.
namespace Plugin.Maui.AppRating;

public interface IAppRating
{
    Task PerformInAppRateAsync(bool isTestOrDebugMode);
}

public class AppRating : IAppRating
{
    public static IAppRating Default { get; } = new AppRating();

    public Task PerformInAppRateAsync(bool isTestOrDebugMode)
    {
        Console.WriteLine("[store] in-app rating requested");
        return Task.CompletedTask;
    }
}
