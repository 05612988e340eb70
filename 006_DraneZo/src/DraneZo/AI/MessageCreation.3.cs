using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Holds the identifier returned when a message is created.
/// </summary>
public class MessageCreation
{
    /// <summary>
    /// The identifier of the message, which can be referenced in API endpoints
    /// </summary>
    [JsonPropertyName("message_id")]
    public string MessageId { get; set; }
}
