using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a thread response.
    /// </summary>
    public class ThreadResponse : BaseResponse
    {
        private string id;
        /// <summary>
        /// The identifier, which can be referenced in API endpoints.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get => id; set => id = value; }

        private string @object;
        /// <summary>
        /// The object type, which is always thread.
        /// </summary>
        [JsonPropertyName("object")]
        public string Object { get => @object; set => @object = value; }

        private long createdAt;
        /// <summary>
        /// The Unix timestamp (in seconds) for when the thread was created.
        /// </summary>
        [JsonPropertyName("created_at")]
        public long CreatedAt { get => createdAt; set => createdAt = value; }

        private DraneZo.AI.ToolResources toolResources;
        /// <summary>
        /// A set of resources that are made available to the assistant’s tools in this thread.
        /// </summary>
        [JsonPropertyName("tool_resources")]
        public DraneZo.AI.ToolResources ToolResources { get => toolResources; set => toolResources = value; }

        private System.Collections.Generic.Dictionary<string, string> metadata;
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object.
        /// This can be useful for storing additional information about the object in a structured format. 
        /// Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public System.Collections.Generic.Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
    }
}
