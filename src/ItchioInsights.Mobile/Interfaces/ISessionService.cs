/*
 * Contract for user sessions keyed by string id, created from an auth token and profile, with one
 * current session that can change or be saved.
 */
namespace ItchioInsights.Interfaces;

using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Services;

public interface ISessionService
{
    bool CreateSession(string authToken, UserProfile userProfile);
    UserSession GetSession(string sessionId);
    string GetCurrentSessionId();
    bool ActivateSession(string sessionId);
    bool DeactivateCurrentSession();
    int GetSessionsCount();
    bool SaveCurrentSession();
    bool DeleteSession(string sessionId);
}
