/*
 * Response content part whose "text" deserializes into a TextResponse object rather than a string.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageContentResponse : MessageContentBase {
    [JsonPropertyName("text")]
    public TextResponse Text { get; set; }
}
