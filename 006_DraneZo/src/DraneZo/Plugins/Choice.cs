/*
 * One entry of Choices. PdfChatGpt uses only its Message.Content, writing it into the output PDF
 * page.
 */
using System;

using Newtonsoft.Json;

namespace DraneZo.Plugins
{
	public class Choice
	{
        [JsonProperty("index")]
		public int Index { get; set; }

        [JsonProperty("message")]
		public Message Message { get; set; }

        [JsonProperty("finish_reason")]
		public string FinishReason { get; set; }
	}
}
