/*
 * Builds the request body for a chat completion: the model name and message list plus optional
 * sampling, output and tool settings, each property written under its JSON key by
 * System.Text.Json.
 */
namespace DraneZo.AI
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    public class CompletionCreateRequest
    {
        [JsonPropertyName("model")]
        public string Model { get; set; }

        [JsonPropertyName("messages")]
        public System.Collections.Generic.List<ChatMessage> Messages { get; set; }

        /// <summary>
        /// Nullable numeric and boolean options let an unset value stay null instead of defaulting
        /// to zero or false.
        /// </summary>
        [JsonPropertyName("frequency_penalty")]
        public System.Nullable<double> FrequencyPenalty { get; set; }

        /// <summary>
        /// Maps string keys to integer bias values.
        /// </summary>
        [JsonPropertyName("logit_bias")]
        public System.Collections.Generic.Dictionary<string, int> LogitBias { get; set; }

        [JsonPropertyName("logprobs")]
        public System.Nullable<bool> Logprobs { get; set; }

        [JsonPropertyName("max_completion_tokens")]
        public System.Nullable<int> MaxCompletionTokens { get; set; }

        /// <summary>
        /// Serialized under the short key n, although the property is named for the number of
        /// choices.
        /// </summary>
        [JsonPropertyName("n")]
        public System.Nullable<int> NumberOfChoices { get; set; }

        [JsonPropertyName("presence_penalty")]
        public System.Nullable<double> PresencePenalty { get; set; }

        [JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat { get; set; }

        [JsonPropertyName("seed")]
        public System.Nullable<int> Seed { get; set; }

        /// <summary>
        /// Stop strings are sent as a list, never as a single string.
        /// </summary>
        [JsonPropertyName("stop")]
        public System.Collections.Generic.List<string> Stop { get; set; }

        [JsonPropertyName("stream")]
        public System.Nullable<bool> Stream { get; set; }

        [JsonPropertyName("temperature")]
        public System.Nullable<double> Temperature { get; set; }

        [JsonPropertyName("top_p")]
        public System.Nullable<double> TopP { get; set; }

        [JsonPropertyName("tools")]
        public System.Collections.Generic.List<Tool> Tools { get; set; }

        [JsonPropertyName("tool_choice")]
        public ToolChoice ToolChoice { get; set; }

        [JsonPropertyName("user")]
        public string User { get; set; }
    }
}
