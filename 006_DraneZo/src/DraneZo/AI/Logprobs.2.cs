/*
 * Maps per-token log-probability data from snake_case JSON fields: the tokens, each token's log
 * probability, the top alternatives at each position, and the text offsets.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class Logprobs
    {
        [JsonPropertyName("tokens")]
        public List<string> Tokens { get; set; }

        [JsonPropertyName("token_logprobs")]
        public List<double?> TokenLogprobs { get; set; }

        [JsonPropertyName("top_logprobs")]
        public List<Dictionary<string, double?>> TopLogprobs { get; set; }

        [JsonPropertyName("text_offset")]
        public List<int> TextOffset { get; set; }
    }
}
