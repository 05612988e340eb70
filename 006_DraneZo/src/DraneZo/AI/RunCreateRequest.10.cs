/*
 * Request body for creating a run, with every property bound to a snake_case JSON name through
 * System.Text.Json attributes. All members are references or nullable value types, so anything the
 * caller leaves unset stays null. Whether those nulls are written or omitted depends on the
 * serializer options the caller uses.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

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
        /// Identifies the assistant whose configuration the run starts from; the other fields
        /// override or extend that configuration for this run only.
        /// </summary>
        [JsonPropertyName("assistant_id")]
        public string AssistantId { get 
            {
                return assistantId;
            } set 
            { 
                assistantId = value; 
            } }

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
        /// Replaces the assistant's instructions for this run, while additional_instructions below
        /// is appended to them instead.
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

        [JsonPropertyName("additional_instructions")]
        public string AdditionalInstructions
        {
            get
            {
                return additionalInstructions;
            }
            set
            {
                additionalInstructions = value;
            }
        }

        /// <summary>
        /// Messages added to the thread before the run begins.
        /// </summary>
        [JsonPropertyName("additional_messages")]
        public List<ThreadMessageCreateRequest> AdditionalMessages
        {
            get
            {
                return additionalMessages;
            }
            set
            {
                additionalMessages = value;
            }
        }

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
        /// Nullable so that "not set" stays distinct from 0, which is a valid sampling value.
        /// </summary>
        [JsonPropertyName("temperature")]
        public double? Temperature
        {
            get
            {
                return temperature;
            }
            set
            {
                temperature = value;
            }
        }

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
        /// True asks the service to stream the run's events rather than return a single response.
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
        /// Upper bounds on tokens for the whole run; null leaves the limit to the service.
        /// </summary>
        [JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens
        {
            get
            {
                return maxPromptTokens;
            }
            set
            {
                maxPromptTokens = value;
            }
        }

        [JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens
        {
            get
            {
                return maxCompletionTokens;
            }
            set
            {
                maxCompletionTokens = value;
            }
        }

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
        /// A plain string, so it can hold only the keyword forms such as "auto" or "none", not an
        /// object that names one specific tool.
        /// </summary>
        [JsonPropertyName("tool_choice")]
        public string ToolChoice
        {
            get
            {
                return toolChoice;
            }
            set
            {
                toolChoice = value;
            }
        }

        /// <summary>
        /// Uses ResponseFormat so that either a string such as "auto" or an object with a "type"
        /// can be carried.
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
