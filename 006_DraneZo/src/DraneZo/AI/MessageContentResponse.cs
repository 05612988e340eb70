/*
 * Incoming content part; "text" deserializes into a TextResponse object, not a string.
 */
using DraneZo.AI;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
	public class MessageContentResponse : MessageContentBase
	{
		[JsonPropertyName("text")]
		public TextResponse Text { get; set; }
	}
}
