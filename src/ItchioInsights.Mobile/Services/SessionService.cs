/*
 * Persists sign-in sessions keyed by auth token in one SessionStore, which is saved whole as JSON
 * under StoreKey after every change. The store is read once at construction, or started empty, and
 * is then kept in memory; CurrentSessionId marks which stored session is active. Callers create a
 * session for a token, activate it by that token, and later deactivate or delete it.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Interfaces;
using ItchioInsights.Models.Session;

namespace ItchioInsights.Services;

    internal class SessionService : ISessionService
    {
        private const string StoreKey = "Keys/Dev/Nordadex/ItchioInsights/Store";

        private readonly IStorageService _storage;
        private SessionStore? _store;
        public SessionService(IStorageService storageService)
        {
            _storage = storageService;
            // Either branch leaves _store set; when nothing is stored yet, a fresh store is used
            // and is written only on the first change.
            if (_storage.Load<SessionStore>(StoreKey, out var result))
            {
                _store = result;
            }
            else
            {
                _store = new SessionStore();
            }
        }

        public bool CreateSession(string authToken, UserProfile userProfile)
        {
            if (_store is null)
            {
                return false;
            }

            if (_store.Sessions is null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(authToken))
            {
                return false;
            }

            if (userProfile is null)
            {
                return false;
            }

            // An existing token is never overwritten: a second CreateSession with the same token
            // returns false and keeps the first profile. A new session is not made current;
            // ActivateSession does that.
            if (!_store.Sessions.ContainsKey(authToken))
            {
                if (_store.Sessions.TryAdd(authToken, new UserSession
                {
                    User = userProfile
                }))
                {
                    _storage.Save(StoreKey, _store);
                    return true;
                }
            }

            return false;
        }

        public UserSession? GetSession(string sessionId)
        {
            if (_store is null)
            {
                return null;
            }

            if (_store.Sessions is null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(sessionId))
            {
                return null;
            }

            // sessionId is the auth token that CreateSession used as the key.
            if (_store.Sessions.TryGetValue(sessionId, out var result))
            {
                return result;
            }

            return null;
        }

        public string GetCurrentSessionId()
        {
            if (_store is null)
            {
                return string.Empty;
            }

            return _store.CurrentSessionId;
        }

        public bool ActivateSession(string sessionId)
        {
            if (_store is null)
            {
                return false;
            }

            if (_store.Sessions is null)
            {
                return false;
            }

            // Only a token already stored can become current; an unknown token leaves
            // CurrentSessionId unchanged and returns false.
            if (_store.Sessions.ContainsKey(sessionId))
            {
                _store.CurrentSessionId = sessionId;
                _storage.Save(StoreKey, _store);
                return true;
            }

            return false;
        }

        public bool DeactivateCurrentSession()
        {
            if (_store is null)
            {
                return false;
            }

            if (_store.Sessions is null)
            {
                return false;
            }

            // Clears only the current marker; the session stays stored, so it can be activated
            // again without calling CreateSession.
            _store.CurrentSessionId = string.Empty;
            _storage.Save(StoreKey, _store);
            return true;
        }

        public int GetSessionsCount()
        {
            if (_store is null)
            {
                return 0;
            }

            if (_store.Sessions is null)
            {
                return 0;
            }

            return _store.Sessions.Count;
        }

        public bool SaveCurrentSession()
        {
            if (_store is null)
            {
                return false;
            }

            if (_store.Sessions is null)
            {
                return false;
            }

            // Writes the whole in-memory store, including any changes made to it since the last
            // save.
            _storage.Save(StoreKey, _store);
            return true;
        }

        public bool DeleteSession(string sessionId)
        {
            if (_store is null)
            {
                return false;
            }

            if (_store.Sessions is null)
            {
                return false;
            }

            // CurrentSessionId is left as is, so it can still name a removed session. The result
            // is true whenever the key is absent afterwards, including when it never existed.
            _store.Sessions.Remove(sessionId);
            _storage.Save(StoreKey, _store);
            return !_store.Sessions.ContainsKey(sessionId);
        }
    }
