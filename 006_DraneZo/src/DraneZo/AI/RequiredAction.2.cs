using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Says what a run needs before it can continue. The type names the action, and
    /// SubmitToolOutputs carries its details.
    /// </summary>
    public class RequiredAction
    {
        /// <summary>
        /// For now, it is always submit_tool_outputs.
        /// </summary>
        [JsonPropertyName("type")]
        public string RequiredActionType { get; set; }

        /// <summary>
        /// Details on the tool outputs needed for this run to continue.
        /// </summary>
        [JsonPropertyName("submit_tool_outputs")]
        public SubmitToolOutputs SubmitToolOutputs { get; set; }
    }
}
