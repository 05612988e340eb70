/*
 * Maps a "message_id" JSON key onto a single string property.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageCreation
{
    [JsonPropertyName("message_id")]
    public string MessageId { get; set; }
}
