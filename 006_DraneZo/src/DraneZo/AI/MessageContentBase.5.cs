using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Shared shape of a message content part; the "type" value tells which of the content
    /// properties is meant to be filled.
    /// </summary>
    public abstract class MessageContentBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the message content type
        /// </summary>
        [JsonPropertyName("type")]
        public string MessageContentType { get; set; }

        /// <summary>
        /// Gets or sets the image file contents
        /// </summary>
        [JsonPropertyName("image_file")]
        public ImageFile ImageFile { get; set; }

        /// <summary>
        /// Gets or sets the image URL contents
        /// </summary>
        [JsonPropertyName("image_url")]
        public ImageUrl ImageUrl { get; set; }

        #endregion Public Properties
    }
}
