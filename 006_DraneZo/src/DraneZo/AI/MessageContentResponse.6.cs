using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a response message content that includes text.
    /// </summary>
    public class MessageContentResponse : MessageContentBase
    {
        /// <summary>
        /// Gets or sets the text content of the message.
        /// </summary>
        [JsonPropertyName("text")]
        public TextResponse? Text { get; set; }
    }
}
