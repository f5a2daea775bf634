/*
 * Holds a user's identity and role flags read from JSON through JsonProperty keys; ToString joins
 * the username with those flags into a one-line summary.
 */
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio.Models
{
    public class UserInfo
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("developer")]
        public bool IsDeveloper { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("cover_url")]
        public string CoverUrl { get; set; }

        [JsonProperty("gamer")]
        public bool IsGamer { get; set; }

        [JsonProperty("username")]
        public string UserName { get; set; }

        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("press_user")]
        public bool IsPressUser { get; set; }

        public override string ToString()
        {
            // Booleans format as True or False, so a developer named "maker" gives "maker
            // -Dev:True -Gamer:False -Press:False"; a null UserName leaves the first slot empty.
            return string.Format("{0} -Dev:{1} -Gamer:{2} -Press:{3}", 
                UserName, IsDeveloper, IsGamer, IsPressUser);
        }
    }
}
