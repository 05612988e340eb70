/*
 * Holds one message of a chat completion choice, with each property mapped to its JSON key; role
 * and content come through the constructor, the rest through setters.
 */
namespace DraneZo.AI
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    public class ChatMessageResponse
    {
        /// <summary>
        /// Sets only role and content, so id, refusal, name and tool calls stay null until
        /// assigned.
        /// </summary>
        public ChatMessageResponse(string role, string content)
        {
            this.Role = role;
            this.Content = content;
        }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("role")]
        public string Role { get; set; }

        [JsonPropertyName("content")]
        public string Content { get; set; }

        [JsonPropertyName("refusal")]
        public string Refusal { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("tool_calls")]
        public System.Collections.Generic.List<ToolCall> ToolCalls { get; set; }
    }
}
