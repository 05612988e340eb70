using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the content of a message, which can be text or an image.
    /// </summary>
    public abstract class MessageContentBase
    {
        /// <summary>
        /// Gets or sets the type of the message content.
        /// </summary>
        [JsonPropertyName("type")]
        public string? MessageContentType { get; set; }
        /// <summary>
        /// Gets or sets the image file for the message content.
        /// </summary>
        [JsonPropertyName("image_file")]
        public ImageFile? ImageFile { get; set; }
        /// <summary>
        /// Gets or sets the image URL for the message content.
        /// </summary>
        [JsonPropertyName("image_url")]
        public ImageUrl? ImageUrl { get; set; }

    }
}
