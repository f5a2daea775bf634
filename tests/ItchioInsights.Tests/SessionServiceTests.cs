/*
 * Checks SessionService's rules for creating, activating, deactivating and deleting sessions. Each
 * change is then read back through a second service built on the same MemoryStorage, which shows
 * that it was saved.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Interfaces;
using ItchioInsights.Services;

namespace ItchioInsights.Tests;

public class SessionServiceTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts with empty storage.
    /// </summary>
    readonly MemoryStorage _storage = new();
    static readonly UserProfile Alice = new() { Info = new UserInfo { Id = 1001, UserName = "alice" } };

    [Fact]
    public void Create_takes_a_new_token_with_a_profile_only_and_the_store_persists_through_storage()
    {
        var sessions = new SessionService(_storage);

        Assert.True(sessions.CreateSession("alice-key", Alice));
        // A token already stored, an empty token and a missing profile are each refused.
        Assert.False(sessions.CreateSession("alice-key", Alice));
        Assert.False(sessions.CreateSession("", Alice));
        Assert.False(sessions.CreateSession("bob-key", null));
        Assert.True(sessions.ActivateSession("alice-key"));

        var reloaded = new SessionService(_storage);
        Assert.Equal(1, reloaded.GetSessionsCount());
        Assert.Equal("alice-key", reloaded.GetCurrentSessionId());
        Assert.Equal("alice", reloaded.GetSession("alice-key").User.Info.UserName);
    }

    [Fact]
    public void Activate_needs_a_stored_session_and_deactivate_and_delete_persist()
    {
        var sessions = new SessionService(_storage);
        sessions.CreateSession("alice-key", Alice);

        Assert.False(sessions.ActivateSession("bob-key"));
        Assert.True(sessions.ActivateSession("alice-key"));
        Assert.True(sessions.DeactivateCurrentSession());
        // After deactivation there is no current session, yet the stored session itself remains.
        Assert.Null(sessions.GetSession(sessions.GetCurrentSessionId()));
        Assert.NotNull(new SessionService(_storage).GetSession("alice-key"));
        Assert.True(sessions.DeleteSession("alice-key"));
        // Deletion reaches storage too.
        Assert.Equal(0, new SessionService(_storage).GetSessionsCount());
    }
}
