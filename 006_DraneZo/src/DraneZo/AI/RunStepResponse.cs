/*
 * Holds one run step read from JSON, with each snake_case key bound to a property through
 * JsonPropertyName. Every property is a plain get/set over its own field, so values come back
 * exactly as deserialized, with no checks or conversion. The step's details are a nested
 * RunStepDetails object, while the error and usage objects stay null when absent. Nullable
 * timestamps separate a missing time from zero, and CreatedAt does not.
 */
using System;

using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Derives from BaseResponse but, unlike RunResponse, does not implement IStatus.
    /// </summary>
    public class RunStepResponse : BaseResponse
    {
        private string _id;
        private string _object;
        /// <summary>
        /// Non-nullable, so a missing created_at reads as 0 and a JSON null makes deserialization
        /// throw.
        /// </summary>
        private long _createdAt;
        private string _assistantId;
        private string _threadId;
        /// <summary>
        /// Holds run_id as sent; nothing here checks it against any RunResponse.Id.
        /// </summary>
        private string _runId;
        private string _runStepType;
        private string _status;
        private RunStepDetails _stepDetails;
        private LastError _lastError;
        /// <summary>
        /// Bound from expired_at, whereas RunResponse reads expires_at; each class accepts only its
        /// own spelling of the key.
        /// </summary>
        private long? _expiredAt;
        private long? _cancelledAt;
        private long? _failedAt;
        private long? _completedAt;
        private Dictionary<string, string> _metadata;
        private Usage _usage;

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

        [System.Text.Json.Serialization.JsonPropertyName("run_id")]
        public string RunId
        {
            get
            {
                return _runId;
            }
            set
            {
                _runId = value;
            }
        }

        /// <summary>
        /// Filled from the JSON "type" key; RunStepDetails has its own RunStepType with no
        /// attribute, so the two are filled independently and may differ.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public string RunStepType
        {
            get
            {
                return _runStepType;
            }
            set
            {
                _runStepType = value;
            }
        }

        /// <summary>
        /// Kept verbatim with no allowed-value check, so comparisons elsewhere must match the sent
        /// string exactly.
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
        /// Null when step_details is absent; when present, its message_creation and tool_calls fill
        /// from their own keys inside that object.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("step_details")]
        public RunStepDetails StepDetails
        {
            get
            {
                return _stepDetails;
            }
            set
            {
                _stepDetails = value;
            }
        }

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

        /// <summary>
        /// Null until expired_at is present, so null here means the key was missing or null, not a
        /// zero time.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("expired_at")]
        public long? ExpiredAt
        {
            get
            {
                return _expiredAt;
            }
            set
            {
                _expiredAt = value;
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
        /// Every metadata value must be a JSON string; any other value type under this key makes
        /// deserialization throw.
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
        /// Stays null unless a usage object is present, so check it before reading token counts.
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
    }
}
