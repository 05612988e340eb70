using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// This entity represents a message in a thread.
    /// </summary>
    public class ThreadMessageResponse : BaseResponse, IStatus
    {
        /// <summary>
        /// Filled by JSON deserialization through the JsonPropertyName keys. A key missing from the
        /// payload leaves its field at the type's default.
        /// </summary>
        private string id;

        /// <summary>
        /// Backs the Object property, which maps the JSON key object. The field name differs
        /// because object is a C# keyword.
        /// </summary>
        private string objectType;

        /// <summary>
        /// Non-nullable, so a missing created_at reads as 0 rather than null. The value counts
        /// seconds, so 3600 is one hour after the Unix epoch.
        /// </summary>
        private long createdAt;

        private string threadId;

        /// <summary>
        /// Kept as a raw string. Values other than in_progress, incomplete or completed are stored
        /// without complaint.
        /// </summary>
        private string status;

        /// <summary>
        /// Null unless the response carries incomplete_details.
        /// </summary>
        private IncompleteDetails incompleteDetails;

        /// <summary>
        /// Unlike createdAt, both this and incompleteAt are nullable, so an absent timestamp stays
        /// distinguishable from 0.
        /// </summary>
        private long? completedAt;

        private long? incompleteAt;

        private string role;

        /// <summary>
        /// Null when the JSON omits content. Entries keep the order the JSON array gives.
        /// </summary>
        private List<MessageContentResponse> content;

        /// <summary>
        /// Null when the JSON omits assistant_id; the same holds for runId with run_id.
        /// </summary>
        private string assistantId;

        private string runId;

        private List<Attachment> attachments;

        /// <summary>
        /// Null and empty dictionaries stay distinct after deserialization.
        /// </summary>
        private Dictionary<string, string> metadata;

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of this object - thread.message.
        /// </summary>
        [JsonPropertyName("object")]
        public string Object
        {
            get
            {
                return objectType;
            }
            set
            {
                objectType = value;
            }
        }

        /// <summary>
        /// Gets or sets the Unix timestamp on which this object was created.
        /// </summary>
        [JsonPropertyName("created_at")]
        public long CreatedAt
        {
            get
            {
                return createdAt;
            }
            set
            {
                createdAt = value;
            }
        }

        /// <summary>
        /// Gets or sets the thread ID.
        /// </summary>
        [JsonPropertyName("thread_id")]
        public string ThreadId
        {
            get
            {
                return threadId;
            }
            set
            {
                threadId = value;
            }
        }

        /// <summary>
        /// Gets or sets the status of the message, which can be either in_progress, incomplete, or completed.
        /// </summary>
        [JsonPropertyName("status")]
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Gets or sets indicates the reason why the message is incomplete. This indicates that the run stopped after
        /// receiving the maximum number of characters allowed by the caller.
        /// </summary>
        [JsonPropertyName("incomplete_details")]
        public IncompleteDetails IncompleteDetails
        {
            get
            {
                return incompleteDetails;
            }
            set
            {
                incompleteDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the Unix timestamp on which this object was completed.
        /// </summary>
        [JsonPropertyName("completed_at")]
        public long? CompletedAt
        {
            get
            {
                return completedAt;
            }
            set
            {
                completedAt = value;
            }
        }

        /// <summary>
        /// Gets or sets the Unix timestamp on which this object was marked incomplete..
        /// </summary>
        [JsonPropertyName("incomplete_at")]
        public long? IncompleteAt
        {
            get
            {
                return incompleteAt;
            }
            set
            {
                incompleteAt = value;
            }
        }

        /// <summary>
        /// Gets or sets the entity that produced the message. One of user or assistant.
        /// </summary>
        [JsonPropertyName("role")]
        public string Role
        {
            get
            {
                return role;
            }
            set
            {
                role = value;
            }
        }

        /// <summary>
        /// Gets or sets the content of the message in array of text and/or images.
        /// </summary>
        [JsonPropertyName("content")]
        public List<MessageContentResponse> Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the assistant that authored this message, if applicable.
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
        /// Gets or sets the ID of the run associated with the creation of this message.
        /// </summary>
        [JsonPropertyName("run_id")]
        public string RunId
        {
            get
            {
                return runId;
            }
            set
            {
                runId = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of attachments.
        /// </summary>
        [JsonPropertyName("attachments")]
        public List<Attachment> Attachments
        {
            get
            {
                return attachments;
            }
            set
            {
                attachments = value;
            }
        }

        /// <summary>
        /// Gets or sets the metadata.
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
    }
}
