using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a request for creating a new run of an assistant.
    /// </summary>
    public class RunCreateRequest
    {
        /// <summary>
        /// Gets or sets the ID of the assistant used for execution of this run.
        /// </summary>
        [JsonPropertyName("assistant_id")]
        public string AssistantId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the Model to be used to execute this run.
        /// </summary>
        [JsonPropertyName("model")]
        public string Model { get; set; }
        
        /// <summary>
        /// Gets or sets the overridden system instructions that the assistant uses. This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("instructions")]
        public string Instructions { get; set; }

        /// <summary>
        /// Gets or sets the value to append additional instructions at the end of the instructions for the run.
        /// It is useful for modifying the behavior on a per-run basis without overriding other instructions.
        /// </summary>
        [JsonPropertyName("additional_instructions")]
        public string AdditionalInstructions { get; set; }
        
        /// <summary>
        /// Gets or sets the additional messages to add to the thread before creating the run.
        /// </summary>
        [JsonPropertyName("additional_messages")]
        public List<ThreadMessageCreateRequest> AdditionalMessages { get; set; }

        /// <summary>
        /// Gets or sets a collection of tool choices the assistant may use on this run.
        /// </summary>
        [JsonPropertyName("tools")]
        public List<Tool> Tools { get; set; }
        
        /// <summary>
        /// Gets or sets the meta data.
        /// Set of 16 key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format.
        /// Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get; set; }

        /// <summary>
        /// Gets or sets the Temperature.
        /// It defines the model's likeliness to take more risks. For example, many models start to hallucinate at temperature 0.8,
        /// while below 0.5 they remain focused and deterministic. Try out each model to see how it behaves with different temperatures.
        /// </summary>
        [JsonPropertyName("temperature")]
        public double? Temperature { get; set; }

        /// <summary>
        /// Gets or sets the TopP.
        /// It allows only the top x percent of tokens to be considered - limiting the long tail of unlikely responses.
        /// </summary>
        [JsonPropertyName("top_p")]
        public double? TopP { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this run will stream.
        /// </summary>
        [JsonPropertyName("stream")]
        public bool? Stream { get; set; }
    
        /// <summary>
        /// Gets or sets the prompt tokens.
        /// The maximum number of prompt tokens that may be used over the course of the run.
        /// The run will make a best effort to use only the number of prompt tokens specified, across multiple turns of the run. If the run exceeds the number of prompt tokens specified, the run will end with status incomplete.
        ///</summary>
        [JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens { get; set; }
        /// <summary>
        /// Gets or sets the completion tokens.
        /// The maximum number of completion tokens that may be used over the course of the run.
        /// The run will make a best effort to use only the number of completion tokens specified, across multiple turns of the run. If the run exceeds the number of completion tokens specified, the run will end with status incomplete.
        ///</summary>
        [JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens { get; set; }

 
        /// <summary>
        /// Gets or sets the truncation strategy of the thread for this run.
        /// </summary>
        [JsonPropertyName("truncation_strategy")]
        public TruncationStrategy TruncationStrategy { get; set; }

        /// <summary>
        /// Gets or sets tool choice that this run must use.
        /// </summary>
        [JsonPropertyName("tool_choice")]
        public string ToolChoice { get; set; }

        /// <summary>
        /// Gets or sets the format that the model must output.
        /// </summary>
        [JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat { get; set; }
    }
}
