/*
 * Request body for creating a run, mapped field by field to snake_case JSON keys through
 * JsonPropertyName. Numeric and boolean settings are nullable, so "not set" stays distinct from 0
 * or false. The class only carries data; callers fill in the fields they need and leave the rest
 * null.
 */
using System.Collections.Generic;

namespace DraneZo.AI
{
  public class RunCreateRequest
  {
    private string assistantId;
    private string model;
    private string instructions;
    private string additionalInstructions;
    private List<ThreadMessageCreateRequest> additionalMessages;
    private List<Tool> tools;
    private Dictionary<string, string> metadata;
    private double? temperature;
    private double? topP;
    private bool? stream;
    private int? maxPromptTokens;
    private int? maxCompletionTokens;
    private TruncationStrategy truncationStrategy;
    private string toolChoice;
    private ResponseFormat responseFormat;

    /// <summary>
    /// The JSON key is fixed by the attribute, so renaming the C# property leaves the wire format
    /// unchanged, while editing the attribute string changes it.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("assistant_id")]
    public string AssistantId
    {
      get => this.assistantId;
      set => this.assistantId = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("model")]
    public string Model
    {
      get => this.model;
      set => this.model = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("instructions")]
    public string Instructions
    {
      get => this.instructions;
      set => this.instructions = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("additional_instructions")]
    public string AdditionalInstructions
    {
      get => this.additionalInstructions;
      set => this.additionalInstructions = value;
    }

    /// <summary>
    /// These messages use the same ThreadMessageCreateRequest shape that is used when adding
    /// messages to a thread.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest> AdditionalMessages
    {
      get => this.additionalMessages;
      set => this.additionalMessages = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("tools")]
    public List<Tool> Tools
    {
      get => this.tools;
      set => this.tools = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata
    {
      get => this.metadata;
      set => this.metadata = value;
    }

    /// <summary>
    /// Null means no value was chosen, which is different from an explicit temperature of 0.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("temperature")]
    public double? Temperature
    {
      get => this.temperature;
      set => this.temperature = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("top_p")]
    public double? TopP
    {
      get => this.topP;
      set => this.topP = value;
    }

    /// <summary>
    /// Null and false are different states here; only an explicit true asks for streaming.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("stream")]
    public bool? Stream
    {
      get => this.stream;
      set => this.stream = value;
    }

    /// <summary>
    /// Left null, no token limit is placed on the prompt; any number given is passed through
    /// without a range check.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens
    {
      get => this.maxPromptTokens;
      set => this.maxPromptTokens = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens
    {
      get => this.maxCompletionTokens;
      set => this.maxCompletionTokens = value;
    }

    [System.Text.Json.Serialization.JsonPropertyName("truncation_strategy")]
    public TruncationStrategy TruncationStrategy
    {
      get => this.truncationStrategy;
      set => this.truncationStrategy = value;
    }

    /// <summary>
    /// Typed as a plain string, unlike ResponseFormat below, which can hold either a string or an
    /// object.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("tool_choice")]
    public string ToolChoice
    {
      get => this.toolChoice;
      set => this.toolChoice = value;
    }

    /// <summary>
    /// ResponseFormat may carry either its string form or its object form; IsStringValue and
    /// IsObjectValue tell which one is set.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("response_format")]
    public ResponseFormat ResponseFormat
    {
      get => this.responseFormat;
      set => this.responseFormat = value;
    }
  }
}
