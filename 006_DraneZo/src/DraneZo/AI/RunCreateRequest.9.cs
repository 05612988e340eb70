using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a request to create a run in the system.
/// </summary>
public class RunCreateRequest
{
    /// <summary>
    /// Gets or sets the ID of the assistant associated with the run.
    /// </summary>
    [JsonPropertyName("assistant_id")]
    public string AssistantId { get; set; }

    /// <summary>
    /// Gets or sets the model name used for the run.
    /// </summary>
    [JsonPropertyName("model")]
    public string Model { get; set; }

    /// <summary>
    /// Gets or sets the instructions to be used for the run.
    /// </summary>
    [JsonPropertyName("instructions")]
    public string Instructions { get; set; }

    /// <summary>
    /// Gets or sets additional instructions to be used for the run.
    /// </summary>
    [JsonPropertyName("additional_instructions")]
    public string AdditionalInstructions { get; set; }

    /// <summary>
    /// Gets or sets additional messages to be included in the run.
    /// </summary>
    [JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest> AdditionalMessages { get; set; }

    /// <summary>
    /// Gets or sets the tools to be used in the run.
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool> Tools { get; set; }

    /// <summary>
    /// Gets or sets additional metadata for the run.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }

    /// <summary>
    /// Gets or sets the sampling temperature to be used for the run.
    /// </summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get; set; }

    /// <summary>
    /// Gets or sets the nucleus sampling parameter to be used for the run.
    /// </summary>
    [JsonPropertyName("top_p")]
    public double? TopP { get; set; }

    /// <summary>
    /// Gets or sets the flag indicating whether to stream the response.
    /// </summary>
    [JsonPropertyName("stream")]
    public bool? Stream { get; set; }

    /// <summary>
    /// Gets or sets the maximum number of prompt tokens to be used for the run.
    /// </summary>
    [JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens { get; set; }

    /// <summary>
    /// Gets or sets the maximum number of completion tokens to be used for the run.
    /// </summary>
    [JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens { get; set; }

    /// <summary>
    /// Gets or sets the truncation strategy to be used for the run.
    /// </summary>
    [JsonPropertyName("truncation_strategy")]
    public TruncationStrategy TruncationStrategy { get; set; }

    /// <summary>
    /// Gets or sets the tool choice to be used for the run.
    /// </summary>
    [JsonPropertyName("tool_choice")]
    public string ToolChoice { get; set; }

    /// <summary>
    /// Gets or sets the response format to be used for the run.
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat ResponseFormat { get; set; }
}
