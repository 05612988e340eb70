using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Request-side content part, where text is sent as a plain string.
    /// </summary>
    public class MessageContentRequest : MessageContentBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets text contents
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Creates a message content request with an image file reference
        /// </summary>
        /// <param name="fileId">The ID of the uploaded file</param>
        /// <param name="detail">Image detail level (low, high, or auto)</param>
        /// <returns>A message content object with an image file reference</returns>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
        {
            // The type "image_file" pairs with ImageFile, which is the only content property set
            // here, so the others stay null. The id and detail are stored as given.
            var content = new MessageContentRequest
            {
                MessageContentType = "image_file",
                ImageFile = new ImageFile
                {
                    FileId = fileId,
                    Detail = detail
                }
            };

            return content;
        }

        /// <summary>
        /// Creates a message content request with an image URL reference
        /// </summary>
        /// <param name="imageUrl">The URL to the image</param>
        /// <param name="detail">Image detail level (low, high, or auto)</param>
        /// <returns>A message content object with an image URL reference</returns>
        public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
        {
            // The type "image_url" pairs with ImageUrl, which is the only content property set
            // here. The URL and detail are passed on as given.
            var content = new MessageContentRequest
            {
                MessageContentType = "image_url",
                ImageUrl = new ImageUrl
                {
                    Url = imageUrl,
                    Detail = detail
                }
            };

            return content;
        }

        /// <summary>
        /// Creates a message content request with text
        /// </summary>
        /// <param name="text">The text content</param>
        /// <returns>A message content object with text</returns>
        public static MessageContentRequest CreateTextContent(string text)
        {
            // A text part sets only the type and Text and carries no image objects.
            var content = new MessageContentRequest
            {
                MessageContentType = "text",
                Text = text
            };

            return content;
        }

        #endregion Public Methods
    }
}
