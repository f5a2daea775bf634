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

    /// <summary>A phone with its own preferences file: a new install.</summary>
    public Host.Phone NewPhone() => new(Path.Combine(_folder, Guid.NewGuid() + ".json"));

    /// <summary>A new install signed in with the key, on the Games screen.</summary>
    public Host.Phone SignedIn(string key)
    {
        PointAppAtStandIns();
        var phone = NewPhone();
        phone.Start();
        SignIn(phone, key);
        return phone;
    }

    /// <summary>Signs in from the Onboarding screen with the key; returns the screen it ends on.</summary>
    public static string SignIn(Host.Phone phone, string key)
    {
        phone.Run("tap SKIP");
        phone.Run("tap I already have a Code");
        phone.Run("type " + key);
        return phone.Run("tap CONTINUE");
    }

    /// <summary>Runs the work with standard output captured and returns what it printed.</summary>
    public static string Printed(Action work)
    {
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(output));
        try { work(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }
    int _metricsDownloads;

    /// <summary>How many times the metrics bundle has been downloaded.</summary>
    public int MetricsDownloads => _metricsDownloads;

    /// <summary>Publishes a newer bundle: the metrics file's timestamp moves on.</summary>
    public void PublishNewerMetrics()
    {
        var bundle = Metrics.Models.MetricsBundle.FromString(File.ReadAllText(MetricsFile));
        bundle.Timestamp = (long.Parse(bundle.Timestamp) + 1).ToString();
        File.WriteAllText(MetricsFile, bundle.ToJson());
    }

    public string ApiUrl { get; }
    public string MetricsUrl { get; }

    public StandIns()
    {
        // The phone's network carries every request of the process, as in the phone stand-in,
        // which installs it before the app's first request.
        HttpClient.DefaultProxy = new Host.Network();
        File.Copy(Path.Combine(Repo, "stubs/ItchioApiServer/accounts.json"), AccountsFile);
        File.Copy(Path.Combine(Repo, "stubs/MetricsServer/metrics.json"), MetricsFile);
        _api = Stubs.ItchioApiServer.Create(["--urls", "http://127.0.0.1:0", "--data", AccountsFile]);
        _metrics = Stubs.MetricsServer.Create(["--urls", "http://127.0.0.1:0", "--data", MetricsFile]);
        _metrics.Use((context, next) =>
        {
            if (context.Request.Path.Value!.EndsWith("/download")) Interlocked.Increment(ref _metricsDownloads);
            return next(context);
        });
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
