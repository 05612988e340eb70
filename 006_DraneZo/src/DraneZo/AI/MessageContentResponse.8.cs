namespace DraneZo.AI;

using System.Text.Json.Serialization;

/// <summary>
/// Represents content of a message in a thread in the response
/// </summary>
public class MessageContentResponse : MessageContentBase
{
    /// <summary>
    /// The text content of the message.
    /// </summary>
    [JsonPropertyName("text")]
	public TextResponse Text { get; set; }
}
