// Stand-in for the metrics server (its server can't be reached here). It serves the bundle in a
// data file, read again on each request: its Timestamp as a JSON string, and the bundle gzipped.
// Start: --urls http://127.0.0.1:PORT --data FILE
using System.IO.Compression;
using System.Text;
using ItchioInsights.Metrics.Models;
using Newtonsoft.Json;

namespace ItchioInsights.Stubs;

public static class MetricsServer
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var dataFile = app.Configuration["data"] ?? "metrics.json";
        MetricsBundle Read() => MetricsBundle.FromString(File.ReadAllText(dataFile));
        app.MapGet("/api/v1/metrics/timestamp", () =>
            Results.Text(JsonConvert.SerializeObject(Read().Timestamp), "application/json"));
        app.MapGet("/api/v1/metrics/download", () =>
            Results.Bytes(Gzip(Read().ToJson()), "application/gzip"));
        return app;
    }

    static byte[] Gzip(string text)
    {
        var output = new MemoryStream();
        using (var gzip = new GZipStream(output, CompressionMode.Compress))
            gzip.Write(Encoding.UTF8.GetBytes(text));
        return output.ToArray();
    }
}
