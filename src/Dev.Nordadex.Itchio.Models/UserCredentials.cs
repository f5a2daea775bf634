/*
 * Reads credential details from JSON into public fields, which Newtonsoft.Json binds by
 * JsonProperty just like properties; ToString gives Type, or empty text when it is null.
 */
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio.Models
{
    public class UserCredentials
    {
        [JsonProperty("scopes")]
        public string[] Scopes;

        [JsonProperty("type")]
        public string Type;

        [JsonProperty("oauth_application_id")]
        public int OauthApplicationId;

        public override string ToString()
        {
            return Type?? "";
        }
    }
}
