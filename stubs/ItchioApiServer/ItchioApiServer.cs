// Stand-in for the itch.io API (its server can't be reached here). It answers the three calls
// the client makes from a data file of accounts keyed by API key, read again on each request;
// an unknown key gets the API's errors payload. Start: --urls http://127.0.0.1:PORT --data FILE
using System.Text.Json.Nodes;

namespace ItchioInsights.Stubs;

public static class ItchioApiServer
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var dataFile = app.Configuration["data"] ?? "accounts.json";
        app.MapGet("/api/1/{key}/me", (string key) =>
            Answer(dataFile, key, account => new JsonObject { ["user"] = account["user"]?.DeepClone() }));
        app.MapGet("/api/1/{key}/credentials/info", (string key) =>
            Answer(dataFile, key, account => account["credentials"]?.DeepClone()));
        app.MapGet("/api/1/{key}/my-games", (string key) =>
            Answer(dataFile, key, account => new JsonObject { ["games"] = account["games"]?.DeepClone() }));
        return app;
    }

    static IResult Answer(string dataFile, string key, Func<JsonNode, JsonNode> pick)
    {
        var account = JsonNode.Parse(File.ReadAllText(dataFile))?[key];
        var body = account is null ? new JsonObject { ["errors"] = new JsonArray("invalid key") } : pick(account);
        return Results.Text(body?.ToJsonString() ?? "null", "application/json");
    }
}
