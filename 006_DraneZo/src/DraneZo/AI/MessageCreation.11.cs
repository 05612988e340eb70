/*
 * Maps a JSON object's message_id field to MessageId.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI 
{ 
    public class MessageCreation
    {
        [JsonPropertyName("message_id")]
        public string? MessageId { get; set; }
    }

}
