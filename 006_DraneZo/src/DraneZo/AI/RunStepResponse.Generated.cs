namespace DraneZo.AI
{
    /// <summary>
    /// Data for one step of a run, linked to its run through runId. As with RunResponse, setters
    /// store values as given, and the listed status, type and object values are not checked here.
    /// </summary>
    public class RunStepResponse : BaseResponse
    {
        private string id;
        private string objectType;
        /// <summary>
        /// This is non-nullable, so a missing created_at reads as 0, not null.
        /// </summary>
        private long createdAt;
        private string assistantId;
        private string threadId;
        private string runId;
        /// <summary>
        /// This maps to the JSON name "type". The nested RunStepDetails.RunStepType is a separate
        /// member with its own mapping.
        /// </summary>
        private string runStepType;
        /// <summary>
        /// Status is kept as a raw string, so values outside the listed set are stored unchanged.
        /// </summary>
        private string status;
        /// <summary>
        /// StepDetails is null when step_details is absent. Nothing here ties its filled member to
        /// RunStepType, so check for null before reading MessageCreation or ToolCalls.
        /// </summary>
        private RunStepDetails stepDetails;
        private LastError lastError;
        /// <summary>
        /// The JSON name here is expired_at, unlike the run's expires_at. Unifying the two
        /// spellings would stop one side from mapping.
        /// </summary>
        private long? expiredAt;
        /// <summary>
        /// These timestamps are null when absent. Elapsed seconds for a finished step are
        /// CompletedAt minus CreatedAt once CompletedAt is non-null, for example 1045 - 1000 = 45.
        /// </summary>
        private long? cancelledAt;
        private long? failedAt;
        private long? completedAt;
        /// <summary>
        /// The size and length limits in the summary are not enforced, so the dictionary is kept
        /// and serialized as given.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, string> metadata;
        /// <summary>
        /// Usage is null when the JSON carries no usage.
        /// </summary>
        private Usage usage;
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
        /// The object type, which is always thread.run.step.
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
        /// The ID of the assistant associated with the run step.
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
        /// The ID of the thread that was run.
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
        /// The ID of the run that this run step is a part of.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("run_id")]
        public string RunId
        {
            get
            {
                return this.runId;
            }
            set
            {
                this.runId = value;
            }
        }
        /// <summary>
        /// The type of run step, which can be either message_creation or tool_calls.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("type")]
        public string RunStepType
        {
            get
            {
                return this.runStepType;
            }
            set
            {
                this.runStepType = value;
            }
        }
        /// <summary>
        /// The status of the run step, which can be either in_progress, cancelled, failed, completed, or expired.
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
        /// The details of the run step.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("step_details")]
        public RunStepDetails StepDetails
        {
            get
            {
                return this.stepDetails;
            }
            set
            {
                this.stepDetails = value;
            }
        }
        /// <summary>
        /// The last error associated with this run step. Will be null if there are no errors.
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
        /// The Unix timestamp, in seconds, representing when this object expired.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("expired_at")]
        public long? ExpiredAt
        {
            get
            {
                return this.expiredAt;
            }
            set
            {
                this.expiredAt = value;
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
        /// The Unix timestamp, in seconds, representing when this object was completed.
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
    }
}
