using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a required action that needs to be performed.
/// </summary>
public class RequiredAction
{
    /// <summary>
    /// JsonPropertyName maps these to the snake_case JSON fields. The type stays a plain string, so
    /// any value is kept as received.
    /// </summary>
    private string? requiredActionType;
    private SubmitToolOutputs? submitToolOutputs;

    /// <summary>
    /// Gets or sets the type of the required action.
    /// </summary>
    [JsonPropertyName("type")]
    public string? RequiredActionType { get => requiredActionType; set => requiredActionType = value; }

    /// <summary>
    /// Gets or sets the submission of tool outputs.
    /// </summary>
    [JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs? SubmitToolOutputs { get => submitToolOutputs; set => submitToolOutputs = value; }
}
