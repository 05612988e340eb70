/*
 * Builds request content items through three factory methods, each setting the type string from
 * StringTable2 and filling only its matching payload, which leaves the other payload properties
 * null.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a content item sent to OpenAI in a user message.
    /// For text, Text is required.
    /// For image_file, ImageFile is required.
    /// For image_url, ImageUrl is required.
    /// </summary>
    public class MessageContentRequest : MessageContentBase
    {
        /// <summary>
        /// A plain string here, unlike the TextResponse in the response subclass; only the text
        /// factory sets it.
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// The detail argument defaults to "auto" and is copied into ImageFile along with the file
        /// id; neither value is checked.
        /// </summary>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
        {
            return new MessageContentRequest
            {
                MessageContentType = StringTable2.GetString2(-1500238239),
                ImageFile = new ImageFile
                {
                    FileId = fileId,
                    Detail = detail
                }
            };
        }

        /// <summary>
        /// Follows the file factory's pattern, but the URL and detail go into an ImageUrl payload
        /// instead.
        /// </summary>
        public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
        {
            return new MessageContentRequest
            {
                MessageContentType = StringTable2.GetString2(-1500238320),
                ImageUrl = new ImageUrl
                {
                    Url = imageUrl,
                    Detail = detail
                }
            };
        }

        public static MessageContentRequest CreateTextContent(string text)
        {
            return new MessageContentRequest
            {
                MessageContentType = StringTable2.GetString2(-1499704790),
                Text = text
            };
        }
    }
}
