using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// The request to create a run.
/// </summary>
public class RunCreateRequest
{
    /// <summary>
    /// Each property maps to a snake_case JSON field through JsonPropertyName; a null value is sent
    /// as JSON null unless the serializer is configured to skip nulls.
    /// </summary>
    private string? _assistantId;
    private string? _model;
    private string? _instructions;
    private string? _additionalInstructions;
    private List<ThreadMessageCreateRequest>? _additionalMessages;
    private List<Tool>? _tools;
    private Dictionary<string, string>? _metadata;
    private double? _temperature;
    private double? _topP;
    /// <summary>
    /// Nullable so that leaving it unset differs from sending false.
    /// </summary>
    private bool? _stream;
    /// <summary>
    /// Token limits are nullable so that an unset value defers to the service default instead of
    /// sending zero.
    /// </summary>
    private int? _maxPromptTokens;
    private int? _maxCompletionTokens;
    private TruncationStrategy? _truncationStrategy;
    /// <summary>
    /// Only the string forms fit here; the object form that names a specific tool cannot be
    /// expressed through this string property.
    /// </summary>
    private string? _toolChoice;
    /// <summary>
    /// Uses the string-or-object wrapper, so the serializer must emit either the string or the
    /// object shape depending on which value is set.
    /// </summary>
    private ResponseFormat? _responseFormat;

    /// <summary>
    /// The ID of the assistant to use to execute this run.
    /// </summary>
    [JsonPropertyName("assistant_id")]
    public string? AssistantId { get => _assistantId; set => _assistantId = value; }

    /// <summary>
    /// The ID of the model to use to execute this run.
    /// </summary>
    [JsonPropertyName("model")]
    public string? Model { get => _model; set => _model = value; }

    /// <summary>
    /// Overrides the instructions of the assistant.
    /// This is useful for modifying the behavior on a per-run basis.
    /// </summary>
    [JsonPropertyName("instructions")]
    public string? Instructions { get => _instructions; set => _instructions = value; }

    /// <summary>
    /// Appends additional instructions at the end of the instructions for the run.
    /// This is useful for modifying the behavior on a per-run basis without overriding other instructions.
    /// </summary>
    [JsonPropertyName("additional_instructions")]
    public string? AdditionalInstructions { get => _additionalInstructions; set => _additionalInstructions = value; }

    /// <summary>
    /// Adds additional messages to the thread before creating the run.
    /// </summary>
    [JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest>? AdditionalMessages { get => _additionalMessages; set => _additionalMessages = value; }

    /// <summary>
    /// Override the tools the assistant can use for this run.
    /// This is useful for modifying the behavior on a per-run basis.
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool>? Tools { get => _tools; set => _tools = value; }

    /// <summary>
    /// Set of 16 key-value pairs that can be attached to an object.
    /// This can be useful for storing additional information about the object in a structured format, and querying for objects via API or the dashboard.
    /// Keys are strings with a maximum length of 64 characters. Values are strings with a maximum length of 512 characters.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata { get => _metadata; set => _metadata = value; }

    ///<summary>
    /// The sampling temperature used for this run.
    ///If not set, defaults to 1.
    ///</summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get => _temperature; set => _temperature = value; }

    ///<summary>
    /// The top_p value used for this run.
    ///If not set, defaults to 1.
    ///</summary>
    [JsonPropertyName("top_p")]
    public double? TopP { get => _topP; set => _topP = value; }

    /// <summary>
    /// <para>
    /// If <see langword="true" />, returns a stream of events that happen during the Run
    /// as server-sent events, terminating when the Run enters a terminal state
    /// with a <see href="https://platform.openai.com/docs/api-reference/runs/createThreadAndRun#assistants_create_thread_and_run-stream"
    ///  >
    /// data: </code> <see href="https://platform.openai.com/docs/api-reference/runs/streaming#runs-streaming-done"
    /// > <code
    /// >[DONE]</code></see> </see> message.
    /// </para>
    /// </summary>
    [JsonPropertyName("stream")]
    public bool? Stream { get => _stream; set => _stream = value; }

    /// <summary>
    /// The maximum number of prompt tokens that may be used over the course of the run.
    /// The run will make a best effort to use only the number of prompt tokens specified, across multiple turns of the run.
    /// If the run exceeds the number of prompt tokens specified, the run will end with status `complete`.
    /// See`incomplete_details` for more info.
    /// </summary>
    [JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens { get => _maxPromptTokens; set => _maxPromptTokens = value; }

    /// <summary>
    /// The maximum number of completion tokens that may be used over the course of the run.
    /// The run will make a best effort to use only the number of completion tokens specified, across multiple turns of the run.
    /// If the run exceeds the number of completion tokens specified, the run will end with status `complete`.
    /// See`incomplete_details` for more info.
    /// </summary>
    [JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens { get => _maxCompletionTokens; set => _maxCompletionTokens = value; }

    /// <summary>
    /// Controls for how a thread will be truncated prior to the run.
    /// Use this to control the intial context window of the run.
    /// </summary>
    [JsonPropertyName("truncation_strategy")]
    public TruncationStrategy? TruncationStrategy { get => _truncationStrategy; set => _truncationStrategy = value; }

    /// <summary>
    /// Controls which (if any) tool is called by the model.
    /// `none` means the model will not call any tools and instead generates a message.
    /// `auto` is the default value and means the model can pick between generating a message or calling one or more tools.
    /// `required` means the model must call one or more tools before responding to the user.
    /// Specifying a particular tool like `{"type": "file_search"}` or `{"type":     "function", "function": {"name": "my_function"}}` forces the model to call that tool.
    /// </summary>
    [JsonPropertyName("tool_choice")]
    public string? ToolChoice { get => _toolChoice; set => _toolChoice = value; }

    /// <summary>
    /// Specifies the format that the model must output.
    /// Compatible with GPT-4o, GPT-4 Turbo, and all GPT-3.5 Turbo models since gpt-3.5-turbo-1106.
    /// Setting to `{ "type": "json_object" }` enables JSON mode, which guarantees the     message the model generates is valid JSON.
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat? ResponseFormat { get => _responseFormat; set => _responseFormat = value; }
}
