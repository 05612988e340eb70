using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the request for creating a run within a conversation.
/// </summary>
public class RunCreateRequest
{
    /// <summary>
    /// Each field backs one JSON property below. A null field is a value the caller left unset.
    /// </summary>
    private string? assistantId;
    private string? model;
    private string? instructions;
    private string? additionalInstructions;
    /// <summary>
    /// Entries reuse the ThreadMessageCreateRequest shape and are sent under additional_messages in
    /// list order.
    /// </summary>
    private List<ThreadMessageCreateRequest>? additionalMessages;
    private List<Tool>? tools;

    /// <summary>
    /// Keys and values are both strings. Assigning the same key twice keeps only the last value.
    /// </summary>
    private Dictionary<string, string>? metadata;

    /// <summary>
    /// Temperature and top_p are nullable doubles, and this class checks neither for range.
    /// </summary>
    private double? temperature;
    private double? topP;
    /// <summary>
    /// This is tri-state: null leaves streaming unset, while true and false are sent explicitly.
    /// </summary>
    private bool? stream;
    private int? maxPromptTokens;
    private int? maxCompletionTokens;
    /// <summary>
    /// The truncation strategy is passed through as an object and is not interpreted here.
    /// </summary>
    private TruncationStrategy? truncationStrategy;
    /// <summary>
    /// Tool choice is held only in string form, unlike the response format below.
    /// </summary>
    private string? toolChoice;
    /// <summary>
    /// This can hold either a string or an object value through ResponseFormat.
    /// </summary>
    private ResponseFormat? responseFormat;
    /// <summary>
    /// Gets or sets the identifier of the assistant associated with the run.
    /// </summary>
    [JsonPropertyName("assistant_id")]
    public string? AssistantId { get => assistantId; set => assistantId = value; }

    /// <summary>
    /// Gets or sets the model used for the run (optional).
    /// </summary>
    [JsonPropertyName("model")]
    public string? Model { get => model; set => model = value; }

    /// <summary>
    /// Gets or sets the instructions for the run (optional).
    /// </summary>
    [JsonPropertyName("instructions")]
    public string? Instructions { get => instructions; set => instructions = value; }

    /// <summary>
    /// Gets or sets the additional instructions for the run (optional).
    /// </summary>
    [JsonPropertyName("additional_instructions")]
    public string? AdditionalInstructions { get => additionalInstructions; set => additionalInstructions = value; }

    /// <summary>
    /// Gets or sets the list of additional messages for the run (optional).
    /// </summary>
    [JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest>? AdditionalMessages { get => additionalMessages; set => additionalMessages = value; }

    /// <summary>
    /// Gets or sets the tools used for the run (optional).
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool>? Tools { get => tools; set => tools = value; }
    /// <summary>
    /// Gets or sets metadata associated with the request (optional).
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata { get => metadata; set => metadata = value; }
    /// <summary>
    /// Gets or sets the temperature value (optional).
    /// </summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get => temperature; set => temperature = value; }

    /// <summary>
    /// Gets or sets the top_p value (optional).
    /// </summary>
    [JsonPropertyName("top_p")]
    public double? TopP { get => topP; set => topP = value; }

    /// <summary>
    /// Gets or sets a value indicating whether to stream the response (optional).
    /// </summary>
    [JsonPropertyName("stream")]
    public bool? Stream { get => stream; set => stream = value; }

    /// <summary>
    /// Gets or sets the maximum number of prompt tokens (optional).
    /// </summary>
    [JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens { get => maxPromptTokens; set => maxPromptTokens = value; }

    /// <summary>
    /// Gets or sets the maximum number of completion tokens (optional).
    /// </summary>
    [JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens { get => maxCompletionTokens; set => maxCompletionTokens = value; }

    /// <summary>
    /// Gets or sets he strategy for truncating the thread (optional).
    /// </summary>
    [JsonPropertyName("truncation_strategy")]
    public TruncationStrategy? TruncationStrategy { get => truncationStrategy; set => truncationStrategy = value; }

    /// <summary>
    /// Gets or sets the tool choice (optional).
    /// </summary>
    [JsonPropertyName("tool_choice")]
    public string? ToolChoice { get => toolChoice; set => toolChoice = value; }

    /// <summary>
    /// Gets or sets the response format (optional).
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat? ResponseFormat { get => responseFormat; set => responseFormat = value; }
}
