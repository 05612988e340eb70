using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents content in a response message, which can be text, image file, or image URL
    /// </summary>
    public class MessageContentResponse : MessageContentBase
    {
        /// <summary>
        /// Text content (only for text type)
        /// </summary>
        [JsonPropertyName("text")]
        public TextResponse Text { get; set; }
    }
}
