/*
 * Deserialization target carrying only the identifier from a "message_id" field.
 */
using DraneZo.AI;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class MessageCreation
    {
		[JsonPropertyName("message_id")]
		public string MessageId { get; set; }
	}
}
