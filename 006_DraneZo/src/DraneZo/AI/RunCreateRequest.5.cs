/*
 * Describes the JSON body for creating a run, with each property mapped to a snake_case name
 * through JsonPropertyName for System.Text.Json. Every field is a reference or nullable type, so
 * an unset option stays null and can be told apart from an explicit zero or false.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class RunCreateRequest
    {
        /// <summary>
        /// AssistantId, Model and Instructions are independent fields, and nothing here requires or
        /// cross-checks any of them.
        /// </summary>
        private string _assistantId;

        private string _model;

        private string _instructions;

        private string _additionalInstructions;

        /// <summary>
        /// None of the lists or dictionaries is created here. Each stays null until a caller
        /// assigns one, so adding to AdditionalMessages, Tools or Metadata first needs an
        /// assignment.
        /// </summary>
        private List<ThreadMessageCreateRequest> _additionalMessages;

        private List<Tool> _tools;

        private Dictionary<string, string> _metadata;

        /// <summary>
        /// Temperature and TopP are nullable so that null (unset) stays distinct from 0.0, which is
        /// a real setting. Nothing here checks their range.
        /// </summary>
        private double? _temperature;

        private double? _topP;

        /// <summary>
        /// Has three states: null leaves streaming unspecified, while true or false sets it
        /// explicitly.
        /// </summary>
        private bool? _stream;

        /// <summary>
        /// Both token limits are nullable ints with no range or sign check in this class.
        /// </summary>
        private int? _maxPromptTokens;

        private int? _maxCompletionTokens;

        /// <summary>
        /// A nested object serialized under truncation_strategy, left null unless set.
        /// </summary>
        private TruncationStrategy _truncationStrategy;

        /// <summary>
        /// Kept as a plain string, unlike response_format, which uses ResponseFormat so it can hold
        /// either a string or an object.
        /// </summary>
        private string _toolChoice;

        private ResponseFormat _responseFormat;

        [JsonPropertyName("assistant_id")]
        public string AssistantId
        {
            get
            {
                return _assistantId;
            }
            set
            {
                _assistantId = value;
            }
        }

        [JsonPropertyName("model")]
        public string Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }

        [JsonPropertyName("instructions")]
        public string Instructions
        {
            get
            {
                return _instructions;
            }
            set
            {
                _instructions = value;
            }
        }

        [JsonPropertyName("additional_instructions")]
        public string AdditionalInstructions
        {
            get
            {
                return _additionalInstructions;
            }
            set
            {
                _additionalInstructions = value;
            }
        }

        [JsonPropertyName("additional_messages")]
        public List<ThreadMessageCreateRequest> AdditionalMessages
        {
            get
            {
                return _additionalMessages;
            }
            set
            {
                _additionalMessages = value;
            }
        }

        [JsonPropertyName("tools")]
        public List<Tool> Tools
        {
            get
            {
                return _tools;
            }
            set
            {
                _tools = value;
            }
        }

        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata
        {
            get
            {
                return _metadata;
            }
            set
            {
                _metadata = value;
            }
        }

        [JsonPropertyName("temperature")]
        public double? Temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                _temperature = value;
            }
        }

        [JsonPropertyName("top_p")]
        public double? TopP
        {
            get
            {
                return _topP;
            }
            set
            {
                _topP = value;
            }
        }

        [JsonPropertyName("stream")]
        public bool? Stream
        {
            get
            {
                return _stream;
            }
            set
            {
                _stream = value;
            }
        }

        [JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens
        {
            get
            {
                return _maxPromptTokens;
            }
            set
            {
                _maxPromptTokens = value;
            }
        }

        [JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens
        {
            get
            {
                return _maxCompletionTokens;
            }
            set
            {
                _maxCompletionTokens = value;
            }
        }

        [JsonPropertyName("truncation_strategy")]
        public TruncationStrategy TruncationStrategy
        {
            get
            {
                return _truncationStrategy;
            }
            set
            {
                _truncationStrategy = value;
            }
        }

        [JsonPropertyName("tool_choice")]
        public string ToolChoice
        {
            get
            {
                return _toolChoice;
            }
            set
            {
                _toolChoice = value;
            }
        }

        [JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat
        {
            get
            {
                return _responseFormat;
            }
            set
            {
                _responseFormat = value;
            }
        }
    }
}
