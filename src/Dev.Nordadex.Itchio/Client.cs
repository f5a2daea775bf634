/*
 * Wraps three GET calls to the itch.io API so that each returns a Result holding either the parsed
 * body or the caught exception. Each public method takes its URL from the base class and passes it
 * to Fetch. Fetch reads the body and rejects it if it holds a non-empty errors array or parses to
 * null; otherwise it deserializes the body into the requested type.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using Dev.Nordadex.Itchio.Models;
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio
{
    public class Client : ClientBase
    {
        /// <summary>
        /// Static, so every Client shares one HttpClient; the constructor creates it only when none
        /// exists yet.
        /// </summary>
        private static HttpClient httpClient;

        public Client(string apiKey)
        {
            ApiKey = apiKey;

            httpClient = httpClient ?? new HttpClient();
        }

        public async Task<Result<UserProfile>> getUserProfile()
        {
            return await Fetch<UserProfile>(UserProfileEndpoint());
        }

        public async Task<Result<UserCredentials>> getUserCredentials()
        {
            return await Fetch<UserCredentials>(UserCredentialsEndpoint());
        }

        public async Task<Result<UserGames>> getUserGames()
        {
            return await Fetch<UserGames>(UserGamesEndpoint());
        }

        private async Task<Result<T>> Fetch<T>(string endpoint)
        {
            try
            {
                var response = await httpClient.GetAsync(endpoint);

                var contentString = await response.Content.ReadAsStringAsync();

                var err = JsonConvert.DeserializeObject<Errors>(contentString);

                // Failure is judged from the body alone, since the status code is never checked;
                // the raw body becomes the exception message.
                if (err != null && err.Values != null && err.Values.Any())
                {
                    throw new Exception(contentString);
                }

                var value = JsonConvert.DeserializeObject<T>(contentString);

                if (value == null)
                {
                    throw new Exception(contentString);
                }

                return new Result<T>() {Value = value, Success = true};
            }
            catch (Exception e)
            {
                // Any exception, whether from the network or from JSON parsing, is returned rather
                // than thrown, with Value left at default.
                return new Result<T>() {Value = default(T), Success = false, Error = e};
            }
        }
    }
}
