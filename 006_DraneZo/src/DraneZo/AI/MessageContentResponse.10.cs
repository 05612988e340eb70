/*
 * Incoming content part whose "text" key deserializes into a TextResponse object.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageContentResponse : MessageContentBase
{
    [JsonPropertyName("text")]
    public TextResponse Text { get; set; }
}
