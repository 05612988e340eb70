using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a message creation object, which is used to send messages to the AI model.
    /// </summary>
    public class MessageCreation  
    {
        /// <summary>
        /// Gets or sets the unique identifier for the message.
        /// </summary>
        [JsonPropertyName("message_id")]
        public string? MessageId { get; set; }
    }
}
