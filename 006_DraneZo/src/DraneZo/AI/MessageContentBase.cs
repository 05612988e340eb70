/*
 * Shared JSON shape for message content parts: a "type" discriminator plus optional image-file and
 * image-URL payloads.
 */
using DraneZo.AI;
using DraneZo.Text;
using System.Security;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
	public abstract class MessageContentBase
	{
		[JsonPropertyName("type")]
		public string MessageContentType { get; set; }

		[JsonPropertyName("image_file")]
		public ImageFile ImageFile { get; set; }

		[JsonPropertyName("image_url")]
		public ImageUrl ImageUrl { get; set; }
	}
}
