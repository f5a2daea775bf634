/*
 * One saved login as SessionManager stores it in JSON: a token, a user profile and snapshot lists
 * by key, starting empty.
 */
using ItchioInsights.Models;
using System.Collections.Generic;
using Dev.Nordadex.Itchio.Models;
using Newtonsoft.Json;

namespace ItchioInsights.Services
{
    public class UserSession
    {
        public string AuthToken { get; set; }
        public UserProfile User { get; set; }
        public Dictionary<string, List<GameSnapshot>> GameSnapshots { get; set; } = new Dictionary<string, List<GameSnapshot>>();
    }
}
