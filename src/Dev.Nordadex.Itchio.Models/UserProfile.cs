/*
 * Wraps the JSON "user" object, deserialized as a UserInfo, in Info.
 */
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio.Models
{
    public class UserProfile
    {
        [JsonProperty("user")]
        public UserInfo Info { get; set; }
    }
}
