/*
 * Two JSON-shaped containers: SessionStore maps ids to Services.UserSession rather than this
 * file's UserSession, which holds a profile and snapshot lists by string key.
 */
using System.Collections.Generic;
using ItchioInsights.Models;

namespace ItchioInsights.Models.Session;

public class SessionStore
{
    public string? CurrentSessionId { get; set; }
    public Dictionary<string, Services.UserSession> Sessions { get; set; } = new Dictionary<string, Services.UserSession>();
}

public class UserSession
{
    public Dev.Nordadex.Itchio.Models.UserProfile User { get; set; }
    public Dictionary<string, List<GameSnapshot>> GameSnapshots { get; set; } = new Dictionary<string, List<GameSnapshot>>();

}
