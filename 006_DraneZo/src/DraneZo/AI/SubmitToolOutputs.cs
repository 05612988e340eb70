using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// This entity represents the set of tools call outputs result.
    /// </summary>
    public class SubmitToolOutputs
    {
        /// <summary>
        /// The list is kept by reference. Null and empty stay distinct, because nothing here
        /// creates or copies the list.
        /// </summary>
        private List<ToolCall> toolCalls;

        /// <summary>
        /// Gets or sets list of objects, that represent the outputs of tool calls
        /// </summary>
        [JsonPropertyName("tool_calls")]
        public List<ToolCall> ToolCalls
        {
            get
            {
                return toolCalls;
            }
            set
            {
                toolCalls = value;
            }
        }
    }
}
