/*
 * Forms an embedding request: one input string, the model, an optional encoding format, dimension
 * count and user, each under its JSON key.
 */
namespace DraneZo.AI
{
    using System.Text.Json.Serialization;

    public class CreateEmbeddingRequest
    {
        [JsonPropertyName("input")]
        public string Input { get; set; }

        [JsonPropertyName("model")]
        public string Model { get; set; }

        [JsonPropertyName("encoding_format")]
        public string EncodingFormat { get; set; }

        /// <summary>
        /// Left null, dimensions stay unset rather than zero.
        /// </summary>
        [JsonPropertyName("dimensions")]
        public System.Nullable<int> Dimensions { get; set; }

        [JsonPropertyName("user")]
        public string User { get; set; }
    }
}
