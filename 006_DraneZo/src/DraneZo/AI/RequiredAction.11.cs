using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a detail on the action required to continue the run.
    /// In this message should be presented tool calls required to be submitted by user to continue the run.
    /// </summary>
    public class RequiredAction
    {
        /// <summary>
        /// Gets or sets the tool type.
        /// </summary>
        [JsonPropertyName("type")]
        public string RequiredActionType { get; set; }
        
        /// <summary>
        /// Gets or sets the instance of supported tool calls.
        /// <see cref="SubmitToolOutputs"/>
        /// </summary>
        [JsonPropertyName("submit_tool_outputs")]
        public SubmitToolOutputs SubmitToolOutputs { get; set; }
    }
}
