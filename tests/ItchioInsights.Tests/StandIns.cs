using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ItchioInsights.Tests;

/// <summary>
/// The stand-in itch.io API and metrics server on loopback, each on copies of the repository's
/// data files, with the app's settings pointed at them.
/// </summary>
public sealed class StandIns : IDisposable
{
    static readonly string Repo = FindRepo();
    readonly string _folder = Directory.CreateTempSubdirectory("itchio-insights-").FullName;
    readonly WebApplication _api;
    readonly WebApplication _metrics;

    public string AccountsFile => Path.Combine(_folder, "accounts.json");
    public string MetricsFile => Path.Combine(_folder, "metrics.json");
    public string PreferencesFile => Path.Combine(_folder, "preferences.json");
    public string ApiUrl { get; }
    public string MetricsUrl { get; }

    public StandIns()
    {
        File.Copy(Path.Combine(Repo, "stubs/ItchioApiServer/accounts.json"), AccountsFile);
        File.Copy(Path.Combine(Repo, "stubs/MetricsServer/metrics.json"), MetricsFile);
        _api = Stubs.ItchioApiServer.Create(["--urls", "http://127.0.0.1:0", "--data", AccountsFile]);
        _metrics = Stubs.MetricsServer.Create(["--urls", "http://127.0.0.1:0", "--data", MetricsFile]);
        ApiUrl = Start(_api) + "/api";
        MetricsUrl = Start(_metrics);
        PointAppAtStandIns();
    }

    public void PointAppAtStandIns()
    {
        Environment.SetEnvironmentVariable("ITCHIO_API_URL", ApiUrl);
        Environment.SetEnvironmentVariable("ITCHIO_INSIGHTS_METRICS_URL", MetricsUrl);
    }

    static string Start(WebApplication app)
    {
        app.StartAsync().GetAwaiter().GetResult();
        return app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
    }

    static string FindRepo()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "ItchioInsights.slnx"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    public void Dispose()
    {
        _api.StopAsync().GetAwaiter().GetResult();
        _metrics.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(_folder, true);
    }
}
