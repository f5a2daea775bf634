/*
 * Wraps an array of Game; Games has no JsonProperty, so Newtonsoft.Json matches its key by name.
 */
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio.Models
{
    public class UserGames
    {
        public Game[] Games { get; set; }
    }
}
