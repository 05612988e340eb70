/*
 * Holds the JSON fields that sent and received message content share: a type tag plus optional
 * image-file or image-URL parts.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public abstract class MessageContentBase
    {
        [JsonPropertyName("type")]
        public string? MessageContentType { get; set; }

        [JsonPropertyName("image_file")]
        public ImageFile? ImageFile { get; set; }

        [JsonPropertyName("image_url")]
        public ImageUrl? ImageUrl { get; set; }
    }
}
