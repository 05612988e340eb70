using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Body for starting a run; each property maps to the snake_case JSON name in its attribute.
    /// Temperature, TopP, Stream and both token limits are nullable, so they can be left unset
    /// rather than sent as zero or false. No property has a default here, so anything not assigned
    /// stays null. The 16-pair limit on Metadata and its key and value lengths are not checked in
    /// this class.
    /// </summary>
    public class RunCreateRequest
    {
        /// <summary>
        /// The ID of the [assistant](/docs/api-reference/assistants) to use to execute this run.
        /// </summary>
        [JsonPropertyName("assistant_id")]
        public string AssistantId { get; set; }

        /// <summary>
        /// The ID of the [Model](/docs/api-reference/models) to be used to execute this run.
        /// <br></br>If a value is provided here, it will override the model associated with the assistant.
        /// <br></br>If not, the model associated with the assistant will be used.
        /// </summary>
        [JsonPropertyName("model")]
        public string Model { get; set; }

        /// <summary>
        /// Overrides the [instructions](/docs/api-reference/assistants/createAssistant) of the assistant.
        /// <br></br>This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("instructions")]
        public string Instructions { get; set; }

        /// <summary>
        /// Appends additional instructions at the end of the instructions for the run.
        /// <br></br>This is useful for modifying the behavior on a per-run basis without overriding other instructions.
        /// </summary>
        [JsonPropertyName("additional_instructions")]
        public string AdditionalInstructions { get; set; }

        /// <summary>
        /// Adds additional messages to the thread before creating the run.
        /// </summary>
        [JsonPropertyName("additional_messages")]
        public List<ThreadMessageCreateRequest> AdditionalMessages { get; set; }

        /// <summary>
        /// Override the tools the assistant can use for this run.
        /// <br></br>This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("tools")]
        public List<Tool> Tools { get; set; }

        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object.<br></br>
        /// This can be useful for storing additional information about the object in a structured format.<br></br>
        /// Keys can be a maximum of 64 characters long and values can be a maximum of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get; set; }

        /// <summary>
        /// What sampling temperature to use, between 0 and 2.<br></br>
        /// Higher values like 0.8 will make the output more random, while lower values like 0.2 will make it more focused and deterministic.<br></br>
        /// If not set, the value from the assistant will be used.
        /// </summary>
        [JsonPropertyName("temperature")]
        public double? Temperature { get; set; }

        /// <summary>
        /// An alternative to sampling with temperature, where the model considers the results of the tokens with top_p probability mass.<br></br>
        /// For example, 0.1 means only the tokens comprising the top 10% probability mass are considered.<br></br>
        /// It is generally recommended to set this or temperature, but not both.<br></br>
        /// If not set, the value from the assistant will be used.
        /// </summary>
        [JsonPropertyName("top_p")]
        public double? TopP { get; set; }

        /// <summary>
        /// If true, returns a stream of events that happen during the Run <br></br>
        /// as server-sent events, terminating when the Run enters a terminal state with a data: [DONE] message.
        /// </summary>
        [JsonPropertyName("stream")]
        public bool? Stream { get; set; }

        /// <summary>
        /// The maximum number of prompt tokens that may be used over the course of the run.<br></br>
        /// If not set, the maximum number of prompt tokens specified when the assistant was created will be used.<br></br>
        /// If the run exceeds the maximum number of prompt tokens, the run will be terminated.
        /// </summary>
        [JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens { get; set; }

        /// <summary>
        /// The maximum number of completion tokens that may be used over the course of the run.<br></br>
        /// If not set, the maximum number of completion tokens will be used.<br></br>
        /// If the run exceeds the maximum number of completion tokens, the run will be terminated.
        /// </summary>
        [JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens { get; set; }

        /// <summary>
        /// Controls for how a thread will be truncated prior to the run. Use this to control the initial context window of the run.
        /// </summary>
        [JsonPropertyName("truncation_strategy")]
        public TruncationStrategy TruncationStrategy { get; set; }

        /// <summary>
        /// Controls which (if any) tool is called by the model.<br></br>
        /// none means the model will not call any tools and instead generates a message.<br></br>
        /// auto is the default value and means the model can pick between generating a message or calling one or more tools.<br></br>
        /// required means the model must call one or more tools before responding to the user.<br></br>
        /// Specifying a particular tool like {"type": "file_search"} or {"type": "function", "function": {"name": "my_function"}} forces the model to call that tool.
        /// </summary>
        [JsonPropertyName("tool_choice")]
        public string ToolChoice { get; set; }

        /// <summary>
        /// Specifies the format that the model must output. 
        /// </summary>
        [JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat { get; set; }
    }
}
