using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// This entity represents Thread instance.
    /// </summary>
    public class ThreadResponse : BaseResponse
    {
        /// <summary>
        /// Populated by JSON deserialization through the JsonPropertyName keys. A key missing from
        /// the payload leaves its field at the default.
        /// </summary>
        private string id;

        /// <summary>
        /// The JSON key object maps here through the Object property, since object is reserved in
        /// C#.
        /// </summary>
        private string objectType;

        /// <summary>
        /// Seconds since the Unix epoch, and 0 when created_at is absent. For example, 86400 is one
        /// day after the epoch.
        /// </summary>
        private long createdAt;

        private ToolResources toolResources;

        /// <summary>
        /// The 16-pair limit in the summary is not enforced here; any number of entries is
        /// accepted.
        /// </summary>
        private Dictionary<string, string> metadata;

        /// <summary>
        /// Gets or sets the unique identifier of the Thread instance.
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
        /// Gets or sets the type of this object.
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
        /// Gets or sets the Unix timestamp (in seconds) when this Thread instance was created.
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
        /// Gets or sets the tool resources.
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
        /// Gets or sets a set of 16 key-value pairs that can be attached to an object.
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
