namespace DraneZo.AI;

using System.Text.Json.Serialization;

/// <summary>
/// Reference to a message created in a step run.
/// </summary>
public class MessageCreation
{
    /// <summary>
    /// The ID of the message.
    /// </summary>
    [JsonPropertyName("message_id")]
    public string MessageId { get; set; }
}
