using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the content of a request message, which can be either text or an image.
    /// </summary>
    public class MessageContentRequest : MessageContentBase
    {
        /// <summary>
        /// Gets or sets the text content of the request message.
        /// </summary>
        [JsonPropertyName("text")]
        public string? Text { get; set; }

        /// <summary>
        /// Creates a content object for an image file.
        /// </summary>
        /// <param name="fileId">The ID of the uploaded file with purpose="vision".</param>
        /// <param name="detail">Optional. Detail level, e.g., "low", "high", "auto".</param>
        /// <returns>A structured MessageContent object.</returns>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto") => new MessageContentRequest
        {
            MessageContentType = "image_file",
            ImageFile = new ImageFile
            {
                FileId = fileId,
                Detail = detail
            }
        };

        /// <summary>
        /// Creates a content object for an image URL.
        /// </summary>
        /// <param name="imageUrl">The URL to the image.</param>
        /// <param name="detail">Optional. Detail level, e.g., "low", "high", "auto".</param>
        /// <returns>A structured MessageContent object.</returns>
        public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto") => new MessageContentRequest
        {
            MessageContentType = "image_url",
            ImageUrl = new ImageUrl
            {
                Url = imageUrl,
                Detail = detail
            }
        };

        /// <summary>
        /// Creates a content object with plain text.
        /// </summary>
        /// <param name="text">The text content to include.</param>
        /// <returns>A structured MessageContent object.</returns>
        public static MessageContentRequest CreateTextContent(string text) => new MessageContentRequest
        {
            MessageContentType = "text",
            Text = text
        };
    }
}
