using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a request for modifying the existed run of an assistant.
    /// Only meta data could be modified for the existed run.
    /// </summary>
    public class RunModifyRequest
    {
        /// <summary>
        /// Gets or sets the meta data.
        /// Set of 16 key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format.
        /// Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get; set; }
    }
}
