/*
 * Builds the tool definitions that are serialized to JSON as a "type" string with an optional
 * "function" object, created either by the constructors or by the static shortcuts that call them.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a tool.
    /// </summary>
    public class Tool
    {
        private string toolType;
        /// <summary>
        /// The type of tool being defined.
        /// </summary>
        [JsonPropertyName("type")]
        public string ToolType { get => toolType; set => toolType = value; }

        private DraneZo.AI.Function function;
        /// <summary>
        /// The function to call.
        /// </summary>
        [JsonPropertyName("function")]
        public DraneZo.AI.Function ToolFunction { get => function; set => function = value; }

        public Tool(string toolType)
        {
            ToolType = toolType;
        }

        public Tool(Function function)
        {
            // The type is fixed here so that a function payload is always tagged "function".
            ToolType = "function";
            ToolFunction = function;
        }

        /// <summary>
        /// Each read builds a new Tool, so changing one result does not affect later reads.
        /// </summary>
        public static Tool CodeInterpreter => new Tool("code_interpreter");

        public static Tool FileSearch => new Tool("file_search");

        public static Tool Function(Function function)
        {
            return new Tool(function);
        }
    }
}
