/*
 * Holds one run object read from JSON. Each snake_case key maps onto a property through
 * System.Text.Json JsonPropertyName attributes. Every property is a plain get/set over its own
 * private field, so nothing is validated, converted or derived on the way in or out. Nested
 * objects such as the required action, last error, usage and truncation strategy are kept as their
 * own types and stay null when their key is absent or null. Optional numbers use nullable types,
 * so a missing value can be told apart from zero.
 */
using System;

using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Derives from BaseResponse and implements IStatus; RunStepResponse shares many of the same
    /// keys but implements only BaseResponse.
    /// </summary>
    public class RunResponse : BaseResponse, IStatus
    {
        private string _id;
        private string _object;
        /// <summary>
        /// Non-nullable, so a missing created_at leaves 0, while a JSON null for this key makes
        /// System.Text.Json throw instead of storing anything.
        /// </summary>
        private long _createdAt;
        private string _threadId;
        private string _assistantId;
        private string _status;
        private RequiredAction _requiredAction;
        private LastError _lastError;
        /// <summary>
        /// These lifecycle timestamps stay null until the JSON carries them, so null means the key
        /// was absent or null, not a time of zero.
        /// </summary>
        private long? _expiresAt;
        private long? _startedAt;
        private long? _cancelledAt;
        private long? _failedAt;
        private long? _completedAt;
        private IncompleteDetails _incompleteDetails;
        private string _model;
        private string _instructions;
        /// <summary>
        /// Tools and metadata are null, not empty, when their keys are missing; an empty JSON array
        /// or object gives an empty collection instead.
        /// </summary>
        private List<Tool> _tools;
        private Dictionary<string, string> _metadata;
        private Usage _usage;
        /// <summary>
        /// Sampling and token-limit settings are nullable so an omitted setting reads back as null
        /// rather than as 0 or 0.0.
        /// </summary>
        private double? _temperature;
        private double? _topP;
        private int? _maxPromptTokens;
        private int? _maxCompletionTokens;
        private TruncationStrategy _truncationStrategy;
        private string _toolChoice;
        private ResponseFormat _responseFormat;

        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("object")]
        public string Object
        {
            get
            {
                return _object;
            }
            set
            {
                _object = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("created_at")]
        public long CreatedAt
        {
            get
            {
                return _createdAt;
            }
            set
            {
                _createdAt = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("thread_id")]
        public string ThreadId
        {
            get
            {
                return _threadId;
            }
            set
            {
                _threadId = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("assistant_id")]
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

        /// <summary>
        /// Stored exactly as sent; no set of allowed states is checked here, so any comparison must
        /// match the received string, including its case.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("status")]
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Stays null unless the JSON carries a required_action object, so read it only after
        /// checking for null.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("required_action")]
        public RequiredAction RequiredAction
        {
            get
            {
                return _requiredAction;
            }
            set
            {
                _requiredAction = value;
            }
        }

        /// <summary>
        /// Null when last_error is absent or null; a run read with no error leaves this unset.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("last_error")]
        public LastError LastError
        {
            get
            {
                return _lastError;
            }
            set
            {
                _lastError = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("expires_at")]
        public long? ExpiresAt
        {
            get
            {
                return _expiresAt;
            }
            set
            {
                _expiresAt = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("started_at")]
        public long? StartedAt
        {
            get
            {
                return _startedAt;
            }
            set
            {
                _startedAt = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("cancelled_at")]
        public long? CancelledAt
        {
            get
            {
                return _cancelledAt;
            }
            set
            {
                _cancelledAt = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("failed_at")]
        public long? FailedAt
        {
            get
            {
                return _failedAt;
            }
            set
            {
                _failedAt = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("completed_at")]
        public long? CompletedAt
        {
            get
            {
                return _completedAt;
            }
            set
            {
                _completedAt = value;
            }
        }

        /// <summary>
        /// Holds the incomplete_details object as sent, or null when the key is missing or null.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("incomplete_details")]
        public IncompleteDetails IncompleteDetails
        {
            get
            {
                return _incompleteDetails;
            }
            set
            {
                _incompleteDetails = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("model")]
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

        [System.Text.Json.Serialization.JsonPropertyName("instructions")]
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

        /// <summary>
        /// The getter hands out the stored list itself, so adding or removing tools through it
        /// changes this response.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("tools")]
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

        /// <summary>
        /// Every metadata value must be a JSON string; a number or nested object under this key
        /// makes deserialization throw.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("metadata")]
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

        /// <summary>
        /// Null until a usage object arrives, so token counts cannot be read from it before that.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("usage")]
        public Usage Usage
        {
            get
            {
                return _usage;
            }
            set
            {
                _usage = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("temperature")]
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

        [System.Text.Json.Serialization.JsonPropertyName("top_p")]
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

        /// <summary>
        /// Limits bind only to values inside the int range; a larger JSON number makes
        /// deserialization throw instead of overflowing.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("max_prompt_tokens")]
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

        [System.Text.Json.Serialization.JsonPropertyName("max_completion_tokens")]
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

        [System.Text.Json.Serialization.JsonPropertyName("truncation_strategy")]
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

        /// <summary>
        /// Binds only a JSON string or null; if tool_choice arrives as an object, deserialization
        /// throws because the property is a string.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("tool_choice")]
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

        /// <summary>
        /// Holds response_format as its own type, or null when the key is missing.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("response_format")]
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
