using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a usage.
    /// </summary>
    public class Usage
    {
        private int promptTokens;
        /// <summary>
        /// Represents the number of tokens in the prompt.
        /// </summary>
        [JsonPropertyName("prompt_tokens")]
        public int PromptTokens { get => promptTokens; set => promptTokens = value; }

        private int completionTokens;
        /// <summary>
        /// Represents the number of tokens in the generated completion.
        /// </summary>
        [JsonPropertyName("completion_tokens")]
        public int CompletionTokens { get => completionTokens; set => completionTokens = value; }

        private int totalTokens;
        /// <summary>
        /// Represents the total number of tokens used by the request/response pair.
        /// </summary>
        [JsonPropertyName("total_tokens")]
        public int TotalTokens { get => totalTokens; set => totalTokens = value; }

    }
}
