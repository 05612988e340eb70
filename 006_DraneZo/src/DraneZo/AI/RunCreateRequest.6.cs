using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a request to create a new thread run in an OpenAI assistant thread.
/// </summary>
public class RunCreateRequest
{
    /// <summary>
    /// Gets or sets the identifier of the assistant that will execute the run.
    /// </summary>
    [JsonPropertyName("assistant_id")]
    public string AssistantId{ get; set; }

    /// <summary>
    /// Gets or sets the model to be used by the assistant for this run. Optional if already set in the assistant.
    /// </summary>
    [JsonPropertyName("model")]
    public string Model { get; set; }

    /// <summary>
    /// Gets or sets the system-level instructions for the assistant during this run.
    /// </summary>
    [JsonPropertyName("instructions")]
    public string Instructions { get; set; }

    /// <summary>
    /// Gets or sets the optional additional instructions to be used alongside system instructions in this run.
    /// </summary>
    [JsonPropertyName("additional_instructions")]
    public string AdditionalInstructions { get; set; }

    /// <summary>
    /// Gets or sets additional messages to be appended to the thread before the run is executed.
    /// </summary>
    [JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest> AdditionalMessages { get; set; }

    /// <summary>
    /// Gets or sets the list of tools that the assistant can use during this run.
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool> Tools { get; set; }

    /// <summary>
    /// Gets or sets metadata key-value pairs to associate with the run.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }

    /// <summary>
    /// Gets or sets the sampling temperature to use for the model.
    /// </summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get; set; }

    /// <summary>
    /// Gets or sets the top-p sampling value.
    /// </summary>
    [JsonPropertyName("top_p")]
    public double? TopP { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the response should be streamed.
    /// </summary>
    [JsonPropertyName("stream")]
    public bool? Stream { get; set; }

    /// <summary>
    /// Gets or sets the maximum total number of prompt tokens used by the run.
    /// </summary>
    [JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens { get; set; }

    /// <summary>
    /// Gets or sets the maximum number of tokens the assistant can use in its completions.
    /// </summary>
    [JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens { get; set; }

    /// <summary>
    /// Gets or sets the truncation strategy for handling token overflow.
    /// </summary>
    [JsonPropertyName("truncation_strategy")]
    public TruncationStrategy TruncationStrategy { get; set; }

    /// <summary>
    /// Gets or sets the strategy for how the assistant chooses tools during the run.
    /// </summary>
    [JsonPropertyName("tool_choice")]
    public string ToolChoice { get; set; }

    /// <summary>
    /// Gets or sets the desired response format (e.g., plain text, chat completion).
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat ResponseFormat{ get; set; }
}
