namespace DraneZo.AI
{
    /// <summary>
    /// Mutable data holder that System.Text.Json maps to and from JSON through the JsonPropertyName
    /// on each property. Setters store values exactly as given. Nothing here checks the status
    /// list, the metadata limits or the "always thread.run" object type described below, so those
    /// rules hold only as far as the incoming JSON keeps them.
    /// </summary>
    public class RunResponse : BaseResponse, IStatus
    {
        /// <summary>
        /// Each field backs exactly one property, and only the JsonPropertyName string decides the
        /// wire name. Renaming a field or property leaves the JSON unchanged, but editing a
        /// JsonPropertyName string stops that value from being read and written under its old name.
        /// </summary>
        private string id;
        private string objectType;
        /// <summary>
        /// This is non-nullable, so a response without created_at reads as 0 rather than null.
        /// Callers cannot tell a missing value from the epoch itself.
        /// </summary>
        private long createdAt;
        private string threadId;
        private string assistantId;
        /// <summary>
        /// Status is kept as a raw string, so a value outside the listed set is stored unchanged
        /// rather than rejected.
        /// </summary>
        private string status;
        private RequiredAction requiredAction;
        private LastError lastError;
        /// <summary>
        /// The JSON name here is expires_at, while the run step uses expired_at. Keep each spelling
        /// as it is, or that side stops mapping.
        /// </summary>
        private long? expiresAt;
        /// <summary>
        /// The timestamps from here to completedAt are nullable and stay null when the JSON field
        /// is absent or null. Elapsed seconds are CompletedAt minus StartedAt once both are
        /// non-null, for example 1060 - 1000 = 60.
        /// </summary>
        private long? startedAt;
        private long? cancelledAt;
        private long? failedAt;
        private long? completedAt;
        private IncompleteDetails incompleteDetails;
        private string model;
        private string instructions;
        /// <summary>
        /// Tools is null when the field is absent or null in the JSON, and empty when it is [].
        /// Check for both cases before iterating.
        /// </summary>
        private global::System.Collections.Generic.List<Tool> tools;
        /// <summary>
        /// The 16-pair and length limits in the summary are not checked here, so an oversized
        /// dictionary is kept and serialized as is.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, string> metadata;
        private Usage usage;
        /// <summary>
        /// This type applies no default. A missing temperature or top_p stays null here, and the
        /// default of 1 named in the summaries is never returned by these properties.
        /// </summary>
        private double? temperature;
        private double? topP;
        /// <summary>
        /// These values are read as int. A JSON number outside the Int32 range, or one with a
        /// fractional part, makes deserialization throw instead of clamping.
        /// </summary>
        private int? maxPromptTokens;
        private int? maxCompletionTokens;
        private TruncationStrategy truncationStrategy;
        private string toolChoice;
        private ResponseFormat responseFormat;
        
        [global::System.Text.Json.Serialization.JsonPropertyName("id")]
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        /// <summary>
        /// The object type, which is always thread.run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("object")]
        public string Object
        {
            get
            {
                return this.objectType;
            }
            set
            {
                this.objectType = value;
            }
        }
        /// <summary>
        /// The Unix timestamp, in seconds, representing when this object was created.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("created_at")]
        public long CreatedAt
        {
            get
            {
                return this.createdAt;
            }
            set
            {
                this.createdAt = value;
            }
        }
        /// <summary>
        /// The ID of the thread that was executed on as a part of this run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("thread_id")]
        public string ThreadId
        {
            get
            {
                return this.threadId;
            }
            set
            {
                this.threadId = value;
            }
        }
        /// <summary>
        /// The ID of the assistant used for execution of this run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("assistant_id")]
        public string AssistantId
        {
            get
            {
                return this.assistantId;
            }
            set
            {
                this.assistantId = value;
            }
        }
        /// <summary>
        /// The status of the run, which can be either queued, in_progress, requires_action, cancelling, cancelled, failed, completed, or expired.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("status")]
        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }
        /// <summary>
        /// Details on the action required to continue the run. Will be null if no action is required.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("required_action")]
        public RequiredAction RequiredAction
        {
            get
            {
                return this.requiredAction;
            }
            set
            {
                this.requiredAction = value;
            }
        }
        /// <summary>
        /// The last error associated with this run. Will be null if there are no errors.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("last_error")]
        public LastError LastError
        {
            get
            {
                return this.lastError;
            }
            set
            {
                this.lastError = value;
            }
        }
        /// <summary>
        /// The Unix timestamp, in seconds, representing when this run expired.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("expires_at")]
        public long? ExpiresAt
        {
            get
            {
                return this.expiresAt;
            }
            set
            {
                this.expiresAt = value;
            }
        }
        /// <summary>
        /// The Unix timestamp, in seconds, representing when this object was started.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("started_at")]
        public long? StartedAt
        {
            get
            {
                return this.startedAt;
            }
            set
            {
                this.startedAt = value;
            }
        }
        /// <summary>
        /// The Unix timestamp, in seconds, representing when this object was cancelled.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("cancelled_at")]
        public long? CancelledAt
        {
            get
            {
                return this.cancelledAt;
            }
            set
            {
                this.cancelledAt = value;
            }
        }
        /// <summary>
        /// The Unix timestamp, in seconds, representing when this object failed.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("failed_at")]
        public long? FailedAt
        {
            get
            {
                return this.failedAt;
            }
            set
            {
                this.failedAt = value;
            }
        }
        /// <summary>
        /// The Unix timestamp, in seconds, representing when this run was completed.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("completed_at")]
        public long? CompletedAt
        {
            get
            {
                return this.completedAt;
            }
            set
            {
                this.completedAt = value;
            }
        }
        /// <summary>
        /// Details on why the run is incomplete. Will be null if the run is not incomplete.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("incomplete_details")]
        public IncompleteDetails IncompleteDetails
        {
            get
            {
                return this.incompleteDetails;
            }
            set
            {
                this.incompleteDetails = value;
            }
        }
        /// <summary>
        /// The model that the assistant used for this run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("model")]
        public string Model
        {
            get
            {
                return this.model;
            }
            set
            {
                this.model = value;
            }
        }
        /// <summary>
        /// The instructions that the assistant used for this run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("instructions")]
        public string Instructions
        {
            get
            {
                return this.instructions;
            }
            set
            {
                this.instructions = value;
            }
        }
        /// <summary>
        /// The list of tools that the assistant used for this run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("tools")]
        public global::System.Collections.Generic.List<Tool> Tools
        {
            get
            {
                return this.tools;
            }
            set
            {
                this.tools = value;
            }
        }
        /// <summary>
        /// A set of up to 16 key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format. Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("metadata")]
        public global::System.Collections.Generic.Dictionary<string, string> Metadata
        {
            get
            {
                return this.metadata;
            }
            set
            {
                this.metadata = value;
            }
        }
        /// <summary>
        /// Represents an execution's token usage.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("usage")]
        public Usage Usage
        {
            get
            {
                return this.usage;
            }
            set
            {
                this.usage = value;
            }
        }
        /// <summary>
        /// The sampling temperature used for this run. If not set, defaults to 1.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("temperature")]
        public double? Temperature
        {
            get
            {
                return this.temperature;
            }
            set
            {
                this.temperature = value;
            }
        }
        /// <summary>
        /// The nucleus sampling value used for this run. If not set, defaults to 1.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("top_p")]
        public double? TopP
        {
            get
            {
                return this.topP;
            }
            set
            {
                this.topP = value;
            }
        }
        /// <summary>
        /// The maximum number of prompt tokens specified to have been used over the course of the run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("max_prompt_tokens")]
        public int? MaxPromptTokens
        {
            get
            {
                return this.maxPromptTokens;
            }
            set
            {
                this.maxPromptTokens = value;
            }
        }
        /// <summary>
        /// The maximum number of completion tokens specified to have been used over the course of the run.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("max_completion_tokens")]
        public int? MaxCompletionTokens
        {
            get
            {
                return this.maxCompletionTokens;
            }
            set
            {
                this.maxCompletionTokens = value;
            }
        }
        /// <summary>
        /// Controls for how a thread will be truncated prior to the run. Use this to control the initial context window of the list.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("truncation_strategy")]
        public TruncationStrategy TruncationStrategy
        {
            get
            {
                return this.truncationStrategy;
            }
            set
            {
                this.truncationStrategy = value;
            }
        }
        /// <summary>
        /// Controls whether or not and which tool is called by the model.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("tool_choice")]
        public string ToolChoice
        {
            get
            {
                return this.toolChoice;
            }
            set
            {
                this.toolChoice = value;
            }
        }
        /// <summary>
        /// Specifies the format that the model must output. Compatible with GPT-4 Turbo and all GPT-3.5 Turbo models since gpt-3.5-turbo-1106.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("response_format")]
        public ResponseFormat ResponseFormat
        {
            get
            {
                return this.responseFormat;
            }
            set
            {
                this.responseFormat = value;
            }
        }
    }
}
