/*
 * Holds the message id read from the JSON "message_id" field.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class MessageCreation
    {
        [JsonPropertyName("message_id")]
        public string MessageId { get; set; }
    }
}
