using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a tool call.
    /// </summary>
    public class ToolCall
    {
        private string id;
        /// <summary>
        /// The ID of the tool call, which can be referenced in API endpoints.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get => id; set => id = value; }

        private string toolType;
        /// <summary>
        /// The type of the tool call.
        /// </summary>
        [JsonPropertyName("type")]
        public string ToolType { get => toolType; set => toolType = value; }

        private DraneZo.AI.Function function;
        /// <summary>
        /// The function that is called.
        /// </summary>
        [JsonPropertyName("function")]
        public DraneZo.AI.Function Function { get => function; set => function = value; }
    }
}
