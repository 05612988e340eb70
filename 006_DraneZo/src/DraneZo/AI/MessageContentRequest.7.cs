using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents content in a request message, which can be text, image file, or image URL
    /// </summary>
    public class MessageContentRequest : MessageContentBase
    {
        /// <summary>
        /// Text content (only for text type)
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// Creates content with an image file
        /// </summary>
        /// <param name="fileId">File identifier</param>
        /// <param name="detail">Image detail level</param>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
        {
            // Only the image_file member is filled; image_url and text stay null, so the "type"
            // tag matches the one populated member. The detail value is passed through unchecked.
            return new MessageContentRequest
            {
                MessageContentType = AIConstant.MessageImageFile,
                ImageFile = new ImageFile
                {
                    FileId = fileId,
                    Detail = detail
                }
            };
        }

        /// <summary>
        /// Creates content with an image URL
        /// </summary>
        /// <param name="imageUrl">URL of the image</param>
        /// <param name="detail">Image detail level</param>
        public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
        {
            // Only the image_url member is filled, keeping it consistent with the image URL type
            // tag; image_file and text stay null.
            return new MessageContentRequest
            {
                MessageContentType = AIConstant.MessageImageUrl,
                ImageUrl = new ImageUrl
                {
                    Url = imageUrl,
                    Detail = detail
                }
            };
        }

        /// <summary>
        /// Creates content with text
        /// </summary>
        /// <param name="text">Text content</param>
        public static MessageContentRequest CreateTextContent(string text)
        {
            // A text part sets neither image member, so both stay null.
            return new MessageContentRequest
            {
                MessageContentType = AIConstant.MessageText,
                Text = text
            };
        }
    }
}
