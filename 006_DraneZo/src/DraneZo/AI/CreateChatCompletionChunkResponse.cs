/*
 * Holds a chat completion chunk with the same fields as CompletionResponse, yet it neither derives
 * from BaseResponse nor overrides ToString, so its text must be read from Choices directly.
 */
namespace DraneZo.AI
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    public class CreateChatCompletionChunkResponse
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("object")]
        public string Object { get; set; }

        [JsonPropertyName("created")]
        public long Created { get; set; }

        [JsonPropertyName("model")]
        public string Model { get; set; }

        [JsonPropertyName("system_fingerprint")]
        public string SystemFingerprint { get; set; }

        [JsonPropertyName("choices")]
        public System.Collections.Generic.List<Choice> Choices { get; set; }

        [JsonPropertyName("usage")]
        public Usage Usage { get; set; }
    }
}
