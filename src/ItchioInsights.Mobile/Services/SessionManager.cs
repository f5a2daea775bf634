/*
 * Keeps user sessions in one JSON document in MAUI Preferences, mirrored in the static Store. Most
 * public methods first call Load, which replaces Store with a freshly deserialized copy, so any
 * edit made to Store without a Save is discarded by the next call. Methods that change sessions
 * edit Store and then call Save, which writes the whole document back. Sessions are keyed by the
 * auth token passed to CreateSession.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;

namespace ItchioInsights.Services
{
    internal class SessionManager
    {
        /// <summary>
        /// Serialized shape of the stored document. CurrentSessionId names a key in Sessions, but
        /// that key may since have been removed, so readers check both.
        /// </summary>
        public class SessionStore
        {
            public ConcurrentDictionary<string, UserSession> Sessions { get; set; } =
                new ConcurrentDictionary<string, UserSession>();

            public string CurrentSessionId;
        }

        public const string StoreKey = "Keys/Dev/Nordadex/ItchioInsights/Store";
        /// <summary>
        /// Null until the first successful Load. Every Load replaces it, so a reference held across
        /// calls can go stale.
        /// </summary>
        public static SessionStore Store;

        public static async Task<int> SessionsCount()
        {
            await Load();
            if (Store is null)
            {
                return 0;
            }

            return Store.Sessions.Count;
        }

        public static async Task<UserSession> CurrentSession()
        {
            await Load();
            if (Store is null)
            {
                return null;
            }

            string sessionId = Store.CurrentSessionId;
            if (string.IsNullOrEmpty(sessionId))
            {
                return null;
            }

            // A dropped session leaves CurrentSessionId pointing at nothing. This check returns
            // null in that case instead of throwing KeyNotFoundException.
            if (!Store.Sessions.ContainsKey(Store.CurrentSessionId))
            {
                return null;
            }

            return Store.Sessions[sessionId];
        }

        public static async Task<string> CurrentSessionId()
        {
            await Load();
            if (Store is null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(Store.CurrentSessionId))
            {
                return null;
            }

            if (!Store.Sessions.ContainsKey(Store.CurrentSessionId))
            {
                return null;
            }

            return Store.CurrentSessionId;
        }

        public static async Task<bool> CreateSession(string authToken, Dev.Nordadex.Itchio.Models.UserProfile userProfile)
        {
            await Load();
            if (string.IsNullOrEmpty(authToken) || userProfile is null)
            {
                return false;
            }

            // The null placeholder is overwritten a few lines later. An existing entry for the
            // same token is replaced by a new UserSession, which discards its old contents.
            if (!Store.Sessions.ContainsKey(authToken))
            {
                if (!Store.Sessions.TryAdd(authToken, null))
                {
                    return false;
                }
            }

            UserSession session = new UserSession();
            Store.Sessions[authToken] = session;
            // User is set after insertion but before Save, so the serialized document includes it.
            session.User = userProfile;
            return await Save();
        }

        public static async Task<bool> ActivateSession(string sessionId)
        {
            await Load();
            if (string.IsNullOrEmpty(sessionId))
            {
                return false;
            }

            if (Store is null)
            {
                return false;
            }

            if (!Store.Sessions.ContainsKey(sessionId))
            {
                return false;
            }

            // Null entries are treated as absent, so an id can be present in Sessions and still
            // not be activatable.
            if (Store.Sessions[sessionId] is null)
            {
                return false;
            }

            Store.CurrentSessionId = sessionId;
            return await Save();
        }

        public static async Task<bool> ExistsSession(string sessionId)
        {
            await Load();
            if (string.IsNullOrEmpty(sessionId))
            {
                return false;
            }

            if (!Store.Sessions.ContainsKey(sessionId))
            {
                return false;
            }

            if (Store.Sessions[sessionId] is null)
            {
                return false;
            }

            return true;
        }

        public static async Task<bool> DropSession(string sessionId)
        {
            await Load();
            if (string.IsNullOrEmpty(sessionId))
            {
                return false;
            }

            if (Store is null)
            {
                return false;
            }

            // CurrentSessionId is left unchanged even when it equals sessionId, and readers then
            // report no current session. The Save result is ignored, so true only means the entry
            // was removed from Store.
            bool removed = Store.Sessions.TryRemove(sessionId, out _);
            if (removed)
            {
                await Save();
            }

            return removed;
        }

        /// <summary>
        /// Seeds an empty store when the key is missing, so a first run gives an empty Sessions
        /// map. A deserialization error, or an empty or null result, leaves Store unchanged and
        /// returns false. Callers ignore this value.
        /// </summary>
        private static async Task<bool> Load()
        {
            try
            {
                if (!Preferences.ContainsKey(StoreKey))
                {
                    Preferences.Set(StoreKey, Newtonsoft.Json.JsonConvert.SerializeObject(new SessionStore()));
                }

                string rawJsonStore = Preferences.Get(StoreKey, string.Empty);
                if (string.IsNullOrEmpty(rawJsonStore))
                {
                    return false;
                }

                SessionStore sessionStore = Newtonsoft.Json.JsonConvert.DeserializeObject<SessionStore>(rawJsonStore);
                if (sessionStore is null)
                {
                    return false;
                }

                Store = sessionStore;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the whole Store back under StoreKey. Serialization or storage errors are
        /// swallowed and reported as false.
        /// </summary>
        public static async Task<bool> Save()
        {
            try
            {
                string rawJsonStore = Newtonsoft.Json.JsonConvert.SerializeObject(SessionManager.Store);
                Preferences.Set(StoreKey, rawJsonStore);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static async Task<bool> Clear()
        {
            Preferences.Remove(StoreKey);
            // True means the key is gone. The in-memory Store is not reset, and the next
            // Load seeds an empty one.
            return !Preferences.ContainsKey(StoreKey);
        }
    }
}
