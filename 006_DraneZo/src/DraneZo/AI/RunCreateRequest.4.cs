using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// To create a run, you must pass an assistant id and create messages on a thread before running the assistant on the thread.
    /// </summary>
    /// <see href="https://platform.openai.com/docs/api-reference/runs/createRun"/>
    public class RunCreateRequest
    {
        /// <summary>
        /// The run needs AssistantId. Every other field may stay null and take the assistant's or
        /// the service's setting.
        /// </summary>
        private string assistantId;
        private string model;
        private string instructions;
        /// <summary>
        /// If both are set, the appended text follows the replacing Instructions, not the
        /// assistant's own system message.
        /// </summary>
        private string additionalInstructions;
        /// <summary>
        /// These messages join the thread before the run starts, so the run reads them as part of
        /// its context.
        /// </summary>
        private List<ThreadMessageCreateRequest> additionalMessages;
        private List<Tool> tools;
        private Dictionary<string, string> metadata;
        /// <summary>
        /// Stay null to keep the assistant's sampling. The 0 to 2 range for Temperature is not
        /// checked when the value is set.
        /// </summary>
        private double? temperature;
        private double? topP;
        /// <summary>
        /// When true, the reply is a series of server-sent events ending with data: [DONE], so the
        /// caller reads an event stream instead of a single JSON body.
        /// </summary>
        private bool? stream;
        /// <summary>
        /// Both caps are shared across all turns of the run. For example, a prompt cap of 1000 over
        /// three turns allows 1000 in total, not 1000 per turn. Hitting a cap ends the run as
        /// incomplete, so callers check the run status.
        /// </summary>
        private int? maxPromptTokens;
        private int? maxCompletionTokens;
        private TruncationStrategy truncationStrategy;
        /// <summary>
        /// Held as a string, so this field carries the plain choices such as none or auto.
        /// </summary>
        private string toolChoice;
        /// <summary>
        /// Carries either a string such as auto or an object whose type is, for example,
        /// json_object.
        /// </summary>
        private ResponseFormat responseFormat;
        /// <summary>
        /// The ID of the assistant to use to execute this run.
        /// </summary>
        [JsonPropertyName("assistant_id")]
        public string AssistantId { get => assistantId; set => assistantId = value; }
        /// <summary>
        /// The ID of the Model to be used to execute this run. If a value is provided here, it will override the model associated with the assistant. If not, the model associated with the assistant will be used.
        /// </summary>
        [JsonPropertyName("model")]
        public string Model { get => model; set => model = value; }
        /// <summary>
        /// Override the default system message of the assistant. This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("instructions")]
        public string Instructions { get => instructions; set => instructions = value; }
        /// <summary>
        /// Appends additional instructions at the end of the instructions for the run. This is useful for modifying the behavior on a per-run basis without overriding other instructions.
        /// </summary>
        [JsonPropertyName("additional_instructions")]
        public string AdditionalInstructions { get => additionalInstructions; set => additionalInstructions = value; }
        /// <summary>
        /// Adds additional messages to the thread before creating the run.
        /// </summary>
        [JsonPropertyName("additional_messages")]
        public List<ThreadMessageCreateRequest> AdditionalMessages { get => additionalMessages; set => additionalMessages = value; }
        /// <summary>
        /// Override the tools the assistant can use for this run. This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("tools")]
        public List<Tool> Tools { get => tools; set => tools = value; }
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format. Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
        /// <summary>
        /// What sampling temperature to use, between 0 and 2. Higher values like 0.8 will make the output more random, while lower values like 0.2 will make it more focused and deterministic.
        /// </summary>
        [JsonPropertyName("temperature")]
        public double? Temperature { get => temperature; set => temperature = value; }
        /// <summary>
        /// An alternative to sampling with temperature, where the model considers the results of the tokens with top_p probability mass. So 0.1 means only the tokens comprising the top 10% probability mass are considered.
        /// </summary>
        [JsonPropertyName("top_p")]
        public double? TopP { get => topP; set => topP = value; }
        /// <summary>
        /// If true, returns a stream of events that happen during the Run as server-sent events, terminating when the Run enters a terminal state with a data: [DONE] message.
        /// </summary>
        [JsonPropertyName("stream")]
        public bool? Stream { get => stream; set => stream = value; }
        /// <summary>
        /// The maximum number of prompt tokens that may be used over the course of the run. The run will make a best effort to use only the number of prompt tokens specified, across multiple turns of the run. If the run exceeds the number of prompt tokens specified, the run will end with status incomplete. See incomplete_details for more info.
        /// </summary>
        [JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens { get => maxPromptTokens; set => maxPromptTokens = value; }
        /// <summary>
        /// The maximum number of completion tokens that may be used over the course of the run. The run will make a best effort to use only the number of completion tokens specified, across multiple turns of the run. If the run exceeds the number of completion tokens specified, the run will end with status incomplete. See incomplete_details for more info.
        /// </summary>
        [JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens { get => maxCompletionTokens; set => maxCompletionTokens = value; }
        /// <summary>
        /// Controls for how a thread will be truncated prior to the run. Use this to control the initial context window of the run.
        /// </summary>
        [JsonPropertyName("truncation_strategy")]
        public TruncationStrategy TruncationStrategy { get => truncationStrategy; set => truncationStrategy = value; }
        /// <summary>
        /// string or object containing properties .<br/>
        /// Controls which (if any) tool is called by the model. none means the model will not call any tools and instead generates a message. auto is the default value and means the model can pick between generating a message or calling a tool. Specifying a particular tool like {"type": "file_search"} or {"type": "function", "function": {"name": "my_function"}} forces the model to call that tool.
        /// </summary>
        [JsonPropertyName("tool_choice")]
        public string ToolChoice { get => toolChoice; set => toolChoice = value; }
        /// <summary>
        /// object containing properties .<br/>
        /// string containing value <br/>
        /// 'auto'.<br/>
        /// Specifies the format that the model must output. Compatible with GPT-4o, GPT-4 Turbo, and all GPT-3.5 Turbo models since gpt-3.5-turbo-1106. <br/>
        /// Setting to { "type": "json_object" } enables JSON mode, which guarantees the message the model generates is valid JSON.
        /// </summary>
        [JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat { get => responseFormat; set => responseFormat = value; }
    }
}
