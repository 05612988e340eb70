/*
 * Builds request content through factory methods, each setting the type tag and filling only the
 * matching payload property.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class MessageContentRequest : MessageContentBase
    {
        [JsonPropertyName("text")]
        public string? Text { get; set; }

        /// <summary>
        /// Detail defaults to "auto" here and in the URL factory, while Text stays null.
        /// </summary>
        public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto") => new MessageContentRequest { MessageContentType = "image_file", ImageFile = new ImageFile { FileId = fileId, Detail = detail } };

        public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto") => new MessageContentRequest { MessageContentType = "image_url", ImageUrl = new ImageUrl { Url = imageUrl, Detail = detail } };

        /// <summary>
        /// Text content leaves both image properties null.
        /// </summary>
        public static MessageContentRequest CreateTextContent(string text) => new MessageContentRequest { MessageContentType = "text", Text = text };
    }
}
