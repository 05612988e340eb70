using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Request class for create run.
/// </summary>
public class RunCreateRequest
{
    /// <summary>
    /// Gets or sets the AssistantId.
    /// </summary>
    [JsonPropertyName("assistant_id")]
    public string AssistantId { get; set; }

    /// <summary>
    /// Gets or sets the Model.
    /// </summary>
    [JsonPropertyName("model")]
    public string Model { get; set; }

    /// <summary>
    /// Gets or sets the Instructions.
    /// </summary>
    [JsonPropertyName("instructions")]
    public string Instructions { get; set; }

    /// <summary>
    /// Gets or sets the AdditionalInstructions.
    /// </summary>
    [JsonPropertyName("additional_instructions")]
    public string AdditionalInstructions { get; set; }

    /// <summary>
    /// Gets or sets the AdditionalMessages.
    /// </summary>
    [JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest> AdditionalMessages { get; set; }

    /// <summary>
    /// Gets or sets the Tools.
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool> Tools { get; set; }

    /// <summary>
    /// Gets or sets the Metadata.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }

    /// <summary>
    /// Gets or sets the Temperature value.
    /// </summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get; set; }

    /// <summary>
    /// Gets or sets the TopP value.
    /// </summary>
    [JsonPropertyName("top_p")]
    public double? TopP { get; set; }

    /// <summary>
    /// Gets or sets the Stream value.
    /// </summary>
    [JsonPropertyName("stream")]
    public bool? Stream { get; set; }

    /// <summary>
    /// Gets or sets the MaxPromptTokens value.
    /// </summary>
    [JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens { get; set; }

    /// <summary>
    /// Gets or sets the MaxCompletionTokens value.
    /// </summary>
    [JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens { get; set; }

    /// <summary>
    /// Gets or sets the TruncationStrategy.
    /// </summary>
    [JsonPropertyName("truncation_strategy")]
    public TruncationStrategy TruncationStrategy { get; set; }

    /// <summary>
    /// Gets or sets the ToolChoice.
    /// </summary>
    [JsonPropertyName("tool_choice")]
    public string ToolChoice { get; set; }

    /// <summary>
    /// Gets or sets the ResponseFormat.
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat ResponseFormat { get; set; }

}
