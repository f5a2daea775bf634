/*
 * Builds the itch.io API URLs that Client fetches, each made of a base URL, version 1 and the API
 * key.
 */
using System;

namespace Dev.Nordadex.Itchio
{
    public abstract class ClientBase
    {
        // ITCHIO_API_URL points the client at another server (the stand-in in stubs/).
        private static string API_URL_BASE =>
            Environment.GetEnvironmentVariable("ITCHIO_API_URL") ?? "https://itch.io/api";
        private const string API_URL_VERSION = "1";

        /// <summary>
        /// Set by Client's constructor; the key travels inside the URL path rather than in a
        /// header.
        /// </summary>
        protected string ApiKey = "";

        protected string UserCredentialsEndpoint()
        {
            return $"{API_URL_BASE}/{API_URL_VERSION}/{ApiKey}/credentials/info";
        }

        protected string UserGamesEndpoint()
        {
            return $"{API_URL_BASE}/{API_URL_VERSION}/{ApiKey}/my-games";
        }

        protected string UserProfileEndpoint()
        {
            return $"{API_URL_BASE}/{API_URL_VERSION}/{ApiKey}/me";
        }
    }
}
