using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Describes the required actions a run requires for completion.
/// </summary>
public class RequiredAction
{
    /// <summary>
    /// The type of the required action.
    /// </summary>
    [JsonPropertyName("type")]
    public string RequiredActionType { get; set; }

    /// <summary>
    /// Details on the tool outputs needed for this run to continue.
    /// </summary>
    [JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs SubmitToolOutputs { get; set; }
}
