/*
 * Holds one game record read from JSON by Newtonsoft.Json, binding each property to its snake_case
 * key through a JsonProperty attribute. The owner is nested as a UserInfo and the earnings as an
 * array of GameEarnings, each filled by the same attribute mapping.
 */
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio.Models
{
    public class Game
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("cover_url")]
        public string CoverUrl { get; set; }

        [JsonProperty("user")]
        public UserInfo User { get; set; }

        [JsonProperty("purchases_count")]
        public int PurchasesCount { get; set; }

        [JsonProperty("downloads_count")]
        public int DownloadsCount { get; set; }

        [JsonProperty("views_count")]
        public int ViewsCount { get; set; }

        /// <summary>
        /// Each p_ flag marks one platform; a key absent from the JSON leaves it false.
        /// </summary>
        [JsonProperty("p_android")]
        public bool IsAndroid { get; set; }

        [JsonProperty("p_linux")]
        public bool IsLinux { get; set; }

        [JsonProperty("p_osx")]
        public bool IsOSx { get; set; }

        [JsonProperty("p_windows")]
        public bool IsWindows { get; set; }

        /// <summary>
        /// Dates stay raw strings, so no date parsing or format check happens here.
        /// </summary>
        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }

        [JsonProperty("published")]
        public bool Published { get; set; }

        [JsonProperty("published_at")]
        public string PublishedAt { get; set; }

        [JsonProperty("can_be_bought")]
        public bool CanBeBought { get; set; }

        [JsonProperty("in_press_system")]
        public bool InPressSystem { get; set; }

        [JsonProperty("has_demo")]
        public bool HasDemo { get; set; }

        [JsonProperty("min_price")]
        public int MinPrice { get; set; }

        [JsonProperty("classification")]
        public string Classification { get; set; }

        [JsonProperty("short_text")]
        public string ShortText { get; set; }

        [JsonProperty("type")] 
        public string Type { get; set; }

        /// <summary>
        /// Earnings stays null when the key is absent, so check it before iterating.
        /// </summary>
        [JsonProperty("earnings")]
        public GameEarnings[] Earnings { get; set; }

        public override string ToString()
        {
            // A null part becomes empty text: Title "Maze", Type null and Classification "game"
            // give "Maze () (game)".
            return Title +" ("+ Type+") ("+ Classification+")";
        }
    }
}
