using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the query parameters for listing runs.
/// See <see href="https://platform.openai.com/docs/api-reference/runs/listRuns#runs-listruns-query-parameters"/>
/// </summary>
public class RunListQueryParameters : BaseListQueryParameters, IQueryParameters
{
    /// <summary>
    /// This type declares no parameters of its own, so the query string comes only from what
    /// BaseListQueryParameters holds.
    /// </summary>
    public string GetQueryParameters() => ToQueryString(null);
}
/// <summary>
/// Represents the fields that can be sent in a https://api.openai.com/v1/threads/{thread_id}/runs request.
/// <see href="https://platform.openai.com/docs/api-reference/runs/createRun"/>
/// </summary>
public class RunCreateRequest
{
    /// <summary>
    /// The ID of the Assistant to use to execute this run.
    /// </summary>
    [JsonPropertyName("assistant_id")]
    public string AssistantId { get; set; }

    /// <summary>
    /// Gets or sets the model to be used for this specific run — if provided, it overrides the model associated with the assistant. 
    /// This allows for dynamic model selection per run.
    /// </summary>
    [JsonPropertyName("model")]
    public string Model { get; set; }

    /// <summary>
    /// Overrides the instructions of the assistant. This is useful for modifying the behavior on a per-run basis.
    /// </summary>
    [JsonPropertyName("instructions")]
    public string Instructions { get; set; }

    /// <summary>
    /// Appends additional instructions at the end of the instructions for the run. This is useful for modifying the behavior on a per-run basis without overriding other instructions.
    /// </summary>
    [JsonPropertyName("additional_instructions")]
    public string AdditionalInstructions { get; set; }

    /// <summary>
    /// Adds additional messages to the thread before creating the run.
    /// </summary>
    [JsonPropertyName("additional_messages")]
    public List<ThreadMessageCreateRequest> AdditionalMessages { get; set; }

    /// <summary>
    /// Override the tools the assistant can use for this run. This is useful for modifying the behavior on a per-run basis.
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool> Tools { get; set; }

    /// <summary>
    /// Set of key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format. Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }

    /// <summary>
    /// What sampling temperature to use, between 0 and 2. Higher values like 0.8 will make the output more random, while lower values like 0.2 will make it more focused and deterministic. <i>Do not set if using TopP.</i>
    /// </summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get; set; }

    /// <summary>
    /// An alternative to sampling with temperature, where the model considers the results of the tokens with top_p probability mass. So 0.1 means only the tokens comprising the top 10% probability mass are considered. <i>Do not set if using Temperature.</i>
    /// </summary>
    [JsonPropertyName("top_p")]
    public double? TopP
    {
        // Nullable like Temperature, so leaving TopP unset is different from sending 0.
        get;
        set;
    }
    /// <summary>
    /// If true, returns a stream of events that happen during the run as server-sent events, 
    /// terminating when the run enters a terminal state with a data: [DONE] message.
    /// <b>Currently supports text messages.</b>
    /// </summary>
    [JsonPropertyName("stream")]
    public bool? Stream { get; set; }

    /// <summary>
    /// The maximum number of prompt tokens that may be used over the course of the run. If the run exceeds the number of prompt tokens
    /// specified, the run will end with status complete. If not set, the run will use as many tokens as necessary.
    /// </summary>
    [JsonPropertyName("max_prompt_tokens")]
    public int? MaxPromptTokens { get; set; }

    /// <summary>
    /// An upper bound for the number of tokens that can be generated for a completion, including visible output tokens and reasoning tokens.
    /// If not set, no limit is applied.
    /// </summary>
    [JsonPropertyName("max_completion_tokens")]
    public int? MaxCompletionTokens { get; set; }

    /// <summary>
    /// Properties to control the strategy for truncating the threads that get run. Setting properties in this object allows you to configure
    /// the volume how many of the most recent messages from the thread when constructing the context for the run.
    /// </summary>
    [JsonPropertyName("truncation_strategy")]
    public TruncationStrategy TruncationStrategy { get; set; }

    /// <summary>
    /// Controls which (if any) tool is called by the model.
    /// none means the model will not call any tools and instead generates a message. <br/>
    /// auto is the default value and means the model can pick between generating a message or calling a tool. <br/>
    /// Specifying a particular tool like {"type": "file_search"} or {"type": "function", "function": {"name": "my_function"}} forces the model to call that tool.
    /// </summary>
    [JsonPropertyName("tool_choice")]
    public string ToolChoice { get; set; }

    /// <summary>
    /// Specifies the format that the model must output. Can be either a String or an Object.<br/>
    /// Setting to {'type': 'json_object'} (Deprecated) enables JSON mode, 
    /// which guarantees the message the model generates is valid JSON. Defaults to 'auto'
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat ResponseFormat { get; set; }
}

/// <summary>
/// Specifies the format that the model must output. Can be either a string or a complex object.<br/>
/// <b>Use StringValue to set a string value like "auto".</b><br/>
/// Setting to ObjectValue (Deprecated) enables JSON mode, which guarantees the message the model generates is valid JSON.
/// See <see href="https://platform.openai.com/docs/api-reference/runs/createRun#runs-createrun-response_format"/>
/// </summary>
public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
{
    /// <summary>
    /// Gets or sets the StringValue.
    /// Setting response_format to auto will instruct the model to select an appropriate format based on the request and model output.
    /// Omitting this field or setting it to auto is equivalent to the default behavior.
    /// </summary>
    public string StringValue { get; set; }

    /// <summary>
    /// Gets or sets the ObjectValue.
    /// <b>Deprecated</b> setting response_format to object type will enable JSON mode, which guarantees the message the model generates is valid JSON.
    /// </summary>
    public ResponseFormat.ObjectType ObjectValue { get; set; }

    /// <summary>
    /// Gets IsStringValue. Helper attribute to determine if StringValue is set.
    /// </summary>
    public bool IsStringValue => StringValue != null;

    /// <summary>
    /// Gets IsObjectValue. Helper attribute to determine if ObjectValue is set.
    /// </summary>
    public bool IsObjectValue => ObjectValue != null;

    /// <summary>
    /// this is used to setting response_format to JSON mode.
    /// <b>Deprecated</b> setting response_format to JSON mode (type property here) is not recommended. Use string auto instead.
    /// </summary>
    public class ObjectType
    {
        /// <summary>
        /// Gets or sets the ResponseType.
        /// </summary>
        [JsonPropertyName("type")]
        public string ResponseType { get; set; }
    }
}


/// <summary>
/// A tool that allows the model to request that your code (or another system) executes a function with specific arguments and then return the result so the model can incorporate it into its answer.<br/>
/// Once called, the assistant sends a tool message containing these details, waits for you to provide the actual output, and then continues the conversation.<br/>
/// This lets the model fetch live data, call external services, or run business logic on demand.
/// <a href="https://developers.openai.com/api/docs/guides/function-calling/">More about function calling</a>
/// </summary>
public class RequiredAction
{
    /// <summary>
    /// The C# name differs from the wire name "type"; the attribute is what keeps serialized JSON
    /// matching the service field.
    /// </summary>
    [JsonPropertyName("type")]
    public string RequiredActionType { get; set; }

    /// <summary>
    /// Holds the tool calls the run is waiting on. The run does not continue until their outputs
    /// are submitted.
    /// </summary>
    [JsonPropertyName("submit_tool_outputs")]
    public SubmitToolOutputs SubmitToolOutputs { get; set; }
}
