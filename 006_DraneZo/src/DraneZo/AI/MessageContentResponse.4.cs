using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Message content for responses.
/// </summary>
public class MessageContentResponse : MessageContentBase
{
    /// <summary>
    /// Text content for a response.
    /// If type of content is "text", this property has a value.
    /// </summary>
    [JsonPropertyName("text")]
    public TextResponse? Text { get; set; }
}
