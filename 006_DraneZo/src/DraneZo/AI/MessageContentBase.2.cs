/*
 * Shared JSON shape of a message content item: a "type" string plus optional image file or image
 * URL payloads.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public abstract class MessageContentBase
    {
        [JsonPropertyName("type")]
        public string MessageContentType { get; set; }

        [JsonPropertyName("image_file")]
        public ImageFile ImageFile { get; set; }

        [JsonPropertyName("image_url")]
        public ImageUrl ImageUrl { get; set; }
    }
}
