using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Contains log probability information for model outputs.
    /// </summary>
    public class Logprobs
    {
        /// <summary>
        /// Gets or sets the list of tokens.
        /// </summary>
        [JsonPropertyName("tokens")]
        public List<string>? Tokens { get; set; }

        /// <summary>
        /// Gets or sets the log probabilities for each token.
        /// </summary>
        [JsonPropertyName("token_logprobs")]
        public List<double?>? TokenLogprobs { get; set; }

        /// <summary>
        /// Gets or sets the top log probabilities for each token offset.
        /// </summary>
        [JsonPropertyName("top_logprobs")]
        public List<Dictionary<string, double?>>? TopLogprobs { get; set; }

        /// <summary>
        /// Gets or sets the text offset for each token.
        /// </summary>
        [JsonPropertyName("text_offset")]
        public List<int>? TextOffset { get; set; }
    }
}
