using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a content item returned from an OpenAI thread message.
    /// </summary>
    public class MessageContentResponse : MessageContentBase
    {
        /// <summary>
        /// Unlike the request, text comes back as an object rather than a string.
        /// </summary>
        [JsonPropertyName("text")]
        public TextResponse Text { get; set; }
    }
}
