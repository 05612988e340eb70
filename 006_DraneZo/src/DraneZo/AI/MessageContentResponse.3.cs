using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a block of message content delivered to or from a large language model.
/// </summary>
public class MessageContentResponse : MessageContentBase
{
    /// <summary>
    /// Text attributes of the content delivered to or from a LLM. Used when the content type is text.
    /// </summary>
    [JsonPropertyName("text")]
    public TextResponse Text { get; set; }
}
