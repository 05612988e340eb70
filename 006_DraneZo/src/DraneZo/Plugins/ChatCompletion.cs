/*
 * Holds a chat completion response read through Newtonsoft.Json. PdfChatGpt writes each entry of
 * Choices into a PDF page and also returns the whole object as an ObjectResult.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace DraneZo.Plugins
{
	public class ChatCompletion
	{
        [JsonProperty("id")]
		public string Id { get; set; }

        [JsonProperty("object")]
		public string Object { get; set; }

        [JsonProperty("created")]
		public long Created { get; set; }

        [JsonProperty("model")]
		public string Model { get; set; }

        [JsonProperty("choices")]
		public List<Choice> Choices { get; set; }

        [JsonProperty("usage")]
		public Usage Usage { get; set; }

        [JsonProperty("system_fingerprint")]
		public string SystemFingerprint { get; set; }
	}
}
