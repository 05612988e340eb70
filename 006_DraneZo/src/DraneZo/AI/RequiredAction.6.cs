using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a required action within an OpenAI thread run that needs client-side resolution.
/// </summary>
public class RequiredAction
{
    /// <summary>
    /// Gets or sets the type of required action (e.g., "submit_tool_outputs").
    /// </summary>
    [JsonPropertyName("type")]
    public string RequiredActionType { get; set; }

    /// <summary>
    /// Gets or sets the submit tool outputs details required to resolve this action.
    /// </summary>
    [JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs SubmitToolOutputs { get; set; }
}
