/*
 * Holds only the "message_id" value read from JSON.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageCreation
{
    [JsonPropertyName("message_id")]
    public string MessageId { get; set; }
}
