/*
 * A chat message that PdfChatGpt sends in requests and reads back from responses. Role is written
 * as camel-case text, for example "user".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DraneZo.Plugins
{
	public class Message
	{
        [JsonProperty("content")]
		public string Content { get; set; }

        [JsonProperty("role")]
        [JsonConverter(typeof(StringEnumConverter), true)]
		public Role Role { get; set; }
	}
}
