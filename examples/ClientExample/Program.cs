// Prints the profile, credentials and games of an itch.io API key through the client library.
// Usage: dotnet run --project examples/ClientExample -- API_KEY   (ITCHIO_API_URL picks the server)
using System;
using Dev.Nordadex.Itchio;

var client = new Client(args.Length > 0 ? args[0] : "");

var profile = await client.getUserProfile();
Console.WriteLine(profile.Success ? $"Profile: {profile.Value.Info}" : $"Profile failed: {profile.Error.Message}");

var credentials = await client.getUserCredentials();
Console.WriteLine(credentials.Success
    ? $"Credentials: {credentials.Value} ({string.Join(", ", credentials.Value.Scopes)})"
    : $"Credentials failed: {credentials.Error.Message}");

var games = await client.getUserGames();
if (!games.Success)
{
    Console.WriteLine($"Games failed: {games.Error.Message}");
    return;
}
Console.WriteLine($"Games: {games.Value.Games.Length}");
foreach (var game in games.Value.Games)
{
    Console.WriteLine($"  {game} views {game.ViewsCount}, downloads {game.DownloadsCount}, purchases {game.PurchasesCount}");
}
