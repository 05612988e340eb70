/*
 * Carries a single message identifier, serialized under the JSON name message_id.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageCreation
{
    [JsonPropertyName("message_id")]
    public string? MessageId { get; set; }
}
