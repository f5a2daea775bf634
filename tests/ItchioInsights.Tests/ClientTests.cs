/*
 * Calls the itch.io client directly against the API server and against a one-shot raw socket
 * server. A known key must get a successful profile, credentials and games. An unknown key's
 * errors payload must give a failure with a null value that carries the message, and a non-JSON
 * body must give a failure with an error set.
 */
using System.Net;
using System.Net.Sockets;
using Dev.Nordadex.Itchio;

namespace ItchioInsights.Tests;

public class ClientTests(StandIns standIns) : IClassFixture<StandIns>
{
    [Fact]
    public async Task A_good_key_gets_its_profile_credentials_and_games()
    {
        standIns.PointAppAtStandIns();
        var client = new Client("alice-key");

        var profile = await client.getUserProfile();
        var credentials = await client.getUserCredentials();
        var games = await client.getUserGames();

        Assert.True(profile.Success);
        Assert.Equal("alice", profile.Value.Info.UserName);
        Assert.Equal(1001, profile.Value.Info.Id);
        Assert.True(credentials.Success);
        Assert.Contains("profile:games", credentials.Value.Scopes);
        Assert.True(games.Success);
        Assert.Equal(["Moon Garden", "Pixel Forest Tiles", "Night Train"], games.Value.Games.Select(g => g.Title));
        Assert.Equal(3600, games.Value.Games[0].Earnings[0].Amount);
    }

    [Fact]
    public async Task The_errors_payload_is_no_success_and_carries_the_errors()
    {
        standIns.PointAppAtStandIns();

        var profile = await new Client("unknown-key").getUserProfile();

        Assert.False(profile.Success);
        Assert.Null(profile.Value);
        Assert.Contains("invalid key", profile.Error.Message);
    }

    [Fact]
    public async Task A_body_that_is_no_json_is_no_success()
    {
        // Port 0 lets the system pick a free port, which is then read back from the bound
        // endpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var serve = Task.Run(async () =>
        {
            using var socket = await listener.AcceptSocketAsync();
            await socket.ReceiveAsync(new byte[4096]);
            // One canned HTTP reply: status 200 with an HTML body of exactly 13 bytes, matching
            // its Content-Length, after which the socket is disposed.
            await socket.SendAsync("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: 13\r\nConnection: close\r\n\r\n<html></html>"u8.ToArray());
        });
        Environment.SetEnvironmentVariable("ITCHIO_API_URL", $"http://127.0.0.1:{port}/api");
        try
        {
            var games = await new Client("alice-key").getUserGames();

            Assert.False(games.Success);
            Assert.NotNull(games.Error);
        }
        finally
        {
            // The API address is reset through PointAppAtStandIns so other tests in the class
            // reach the usual servers; awaiting serve lets the socket task finish and surfaces any
            // failure it had.
            standIns.PointAppAtStandIns();
            listener.Stop();
            await serve;
        }
    }
}
