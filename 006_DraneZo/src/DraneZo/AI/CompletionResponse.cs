/*
 * Reads a chat completion result: identifiers, model, the list of choices and usage, adding these
 * fields to BaseResponse and reducing the result to text through ToString.
 */
namespace DraneZo.AI
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    public class CompletionResponse : BaseResponse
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

        public override string ToString()
        {
            // Null or empty choices give an empty string; otherwise only the first choice counts,
            // so with three choices the second and third are ignored.
            if (this.Choices == null || this.Choices.Count == 0)
            {
                return string.Empty;
            }

            return this.Choices[0].ToString();
        }
    }
}
