/*
 * Maps the log-probability block of a JSON completion response onto lists, using the snake_case
 * names given in the attributes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class Logprobs
    {
        [JsonPropertyName("tokens")]
        public List<string>? Tokens { get; set; }

        [JsonPropertyName("token_logprobs")]
        public List<double?>? TokenLogprobs { get; set; }

        /// <summary>
        /// Each entry maps candidate tokens to log probabilities, which may be null.
        /// </summary>
        [JsonPropertyName("top_logprobs")]
        public List<Dictionary<string, double?>>? TopLogprobs { get; set; }

        [JsonPropertyName("text_offset")]
        public List<int>? TextOffset { get; set; }
    }
}
