/*
 * Response content whose text field maps to TextResponse, not a string.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class MessageContentResponse : MessageContentBase
    {
        [JsonPropertyName("text")]
        public TextResponse? Text { get; set; }
    }
}
