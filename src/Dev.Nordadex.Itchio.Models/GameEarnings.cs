/*
 * Holds one earnings entry from JSON: its currency, the raw int amount and a preformatted text of
 * it.
 */
using Newtonsoft.Json;

namespace Dev.Nordadex.Itchio.Models
{
    public class GameEarnings
    {
        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("amount_formatted")]
        public string AmountFormatted { get; set; }

        [JsonProperty("amount")]
        public int Amount { get; set; }
    }
}
