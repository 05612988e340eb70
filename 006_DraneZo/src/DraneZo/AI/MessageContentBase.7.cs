using System;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Abstract base class for content that can be included in a message
    /// </summary>
    public abstract class MessageContentBase
    {
        /// <summary>
        /// Type of content
        /// </summary>
        [JsonPropertyName("type")]
        public string MessageContentType { get; set; }

        /// <summary>
        /// Image file content
        /// </summary>
        [JsonPropertyName("image_file")]
        public ImageFile ImageFile { get; set; }

        /// <summary>
        /// Image URL content
        /// </summary>
        [JsonPropertyName("image_url")]
        public ImageUrl ImageUrl { get; set; }
    }
}
