using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Onject that contains request parameters for thread creation and run it.
    /// </summary>
    public class RunThreadCreateRequest
    {
        /// <summary>
        /// Each field backs one property whose JsonPropertyName gives the snake_case JSON key.
        /// Renaming a property leaves the JSON unchanged; editing the attribute string changes it.
        /// </summary>
        private string assistantId;

        /// <summary>
        /// Holds the caller's ThreadCreateRequest by reference, so edits made to it after
        /// assignment still show in this request.
        /// </summary>
        private ThreadCreateRequest thread;

        /// <summary>
        /// Null leaves model, instructions and tools unset on this request. A non-null value is
        /// stored and sent exactly as given.
        /// </summary>
        private string model;

        private string instructions;

        private List<Tool> tools;

        private ToolResources toolResources;

        /// <summary>
        /// Kept by reference. A null dictionary and an empty one are distinct values in this
        /// object.
        /// </summary>
        private Dictionary<string, string> metadata;

        /// <summary>
        /// The nullable fields from here to maxCompletionTokens use null to mean "not given", which
        /// is distinct from 0 or false. Whether null is written to the JSON depends on the
        /// serializer options.
        /// </summary>
        private double? temperature;

        private double? topP;

        /// <summary>
        /// A nullable flag, so null, false and true are three distinct states here.
        /// </summary>
        private bool? stream;

        private int? maxPromptTokens;

        private int? maxCompletionTokens;

        /// <summary>
        /// Both truncation strategy and response format are object references, and null leaves them
        /// unset.
        /// </summary>
        private TruncationStrategy truncationStrategy;

        private string toolChoice;

        private ResponseFormat responseFormat;

        /// <summary>
        /// Gets or sets the identifier of assistant.
        /// </summary>
        [JsonPropertyName("assistant_id")]
        public string AssistantId
        {
            get
            {
                return assistantId;
            }
            set
            {
                assistantId = value;
            }
        }

        /// <summary>
        /// Gets or sets the thread to create and run. Required.
        /// </summary>
        [JsonPropertyName("thread")]
        public ThreadCreateRequest Thread
        {
            get
            {
                return thread;
            }
            set
            {
                thread = value;
            }
        }

        /// <summary>
        /// Gets or sets the identifier of the model, if given, is used to override the thread model name.
        /// </summary>
        [JsonPropertyName("model")]
        public string Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }

        /// <summary>
        /// Gets or sets the overridden system instructions that the assistant uses. This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("instructions")]
        public string Instructions
        {
            get
            {
                return instructions;
            }
            set
            {
                instructions = value;
            }
        }

        /// <summary>
        /// Gets or sets the tools, passed to the assistant, is used to override the assistant tools. This is useful for modifying the behavior on a per-run basis.
        /// </summary>
        [JsonPropertyName("tools")]
        public List<Tool> Tools
        {
            get
            {
                return tools;
            }
            set
            {
                tools = value;
            }
        }

        /// <summary>
        /// Gets or sets the tool resource, is used to update the thread's tool resources with the specified values.
        /// </summary>
        [JsonPropertyName("tool_resources")]
        public ToolResources ToolResources
        {
            get
            {
                return toolResources;
            }
            set
            {
                toolResources = value;
            }
        }

        /// <summary>
        /// Gets or sets requested metadata for assistant.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata
        {
            get
            {
                return metadata;
            }
            set
            {
                metadata = value;
            }
        }

        /// <summary>
        /// Gets or sets the temperature, between 0-2, defaults to 1, that the model will use.
        /// The higher the temperature, the more random the completion.
        /// </summary>
        [JsonPropertyName("temperature")]
        public double? Temperature
        {
            get
            {
                return temperature;
            }
            // There is no range check, so values outside 0 to 2 are stored and sent as given.
            set
            {
                temperature = value;
            }
        }

        /// <summary>
        /// Gets or sets the nucleus sampling,  is similar to temperature method.
        /// </summary>
        [JsonPropertyName("top_p")]
        public double? TopP
        {
            get
            {
                return topP;
            }
            set
            {
                topP = value;
            }
        }

        /// <summary>
        /// Gets or sets if <see langword="true" />, returns a stream of events that happen during the Run as server-sent events,
        /// terminating when the Run enters a terminal state with a `data: [DONE]` message
        /// </summary>
        [JsonPropertyName("stream")]
        public bool? Stream
        {
            get
            {
                return stream;
            }
            set
            {
                stream = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of prompt tokens that may be used over the course of the run. The
        /// run will make a best effort to use only the number of prompt tokens specified, across multiple turns
        /// of the run. If the run exceeds the number of prompt tokens specified, the run will end with
        /// status `incomplete`.
        /// </summary>
        [JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens
        {
            get
            {
                return maxPromptTokens;
            }
            // Null leaves the limit unset. Zero or negative counts are not rejected here.
            set
            {
                maxPromptTokens = value;
            }
        }

        /// <summary>
        ///  The maximum number of completion tokens that may be used over the course of the run. The run will
        ///  make a best effort to use only the number of completion tokens specified, across multiple turns of
        ///  the run. If the run exceeds the number of completion tokens specified, the run will end with status
        ///  `incomplete`.
        /// </summary>
        [JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens
        {
            get
            {
                return maxCompletionTokens;
            }
            // Same rule as the prompt limit: null means unset, and any int is accepted.
            set
            {
                maxCompletionTokens = value;
            }
        }

        /// <summary>
        /// Gets or sets the strategy that is used to control how the thread should be truncated prior to the run.
        /// This allows to configure how messages should be dropped if the thread exceeds the model's max context length.
        /// </summary>
        [JsonPropertyName("truncation_strategy")]
        public TruncationStrategy TruncationStrategy
        {
            get
            {
                return truncationStrategy;
            }
            set
            {
                truncationStrategy = value;
            }
        }

        /// <summary>
        /// Gets or sets the tool choice that can be a string values: `none`, `auto` (default) or `required`
        ///
        /// Also additional option can be send as a json string {"type": "function", "function": {"name": "my_function"}} to force the model to call a specific tool.
        /// </summary>
        [JsonPropertyName("tool_choice")]
        public string ToolChoice
        {
            get
            {
                return toolChoice;
            }
            // Stored and sent as a plain string. Nothing here checks it against none, auto or
            // required.
            set
            {
                toolChoice = value;
            }
        }

        /// <summary>
        /// Gets or sets the response format, used to specify the format that the model must output.
        /// Setting to `{ "type": "json_object" }` enables JSON mode
        /// </summary>
        [JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat
        {
            get
            {
                return responseFormat;
            }
            set
            {
                responseFormat = value;
            }
        }
    }
}
