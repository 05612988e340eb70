using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the creation of a message in a thread.
    /// </summary>
    public class MessageCreation
    {
        /// <summary>
        /// Gets or sets the unique identifier of the created message.
        /// </summary>
        [JsonPropertyName("message_id")]
        public string MessageId { get; set; }
    }
}
