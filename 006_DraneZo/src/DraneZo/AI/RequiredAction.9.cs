using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents an action required to submit tool outputs.
/// </summary>
public class RequiredAction
{
    /// <summary>
    /// Gets or sets the type of required action.
    /// </summary>
    [JsonPropertyName("type")]
    public string RequiredActionType { get; set; }

    /// <summary>
    /// Gets or sets the tool outputs to be submitted as part of the action.
    /// </summary>
    [JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs SubmitToolOutputs { get; set; }
}
