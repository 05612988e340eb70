using System.Text.Json.Serialization;

namespace DraneZo.AI;
/// <summary>
/// Represents details about the required action.
/// </summary>
public class RequiredAction
{
    /// <summary>
    /// Maps the "type" JSON field; the payload of the action is carried in SubmitToolOutputs.
    /// </summary>
    private string? _requiredActionType;
    private SubmitToolOutputs? _submitToolOutputs;

    /// <summary>
    /// Gets or sets the type of the required action.
    /// </summary>
    [JsonPropertyName("type")]
    public string? RequiredActionType { get => _requiredActionType; set => _requiredActionType = value; }

    /// <summary>
    /// Gets or sets the details of submit tool outputs.
    /// </summary>
    [JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs? SubmitToolOutputs { get => _submitToolOutputs; set => _submitToolOutputs = value; }
}
