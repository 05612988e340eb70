using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Modifies a run.
    /// </summary>
    public class RunModifyRequest
    {
        /// <summary>
        /// Metadata is the only field this request carries, so nothing else about a run can be
        /// changed through this type.
        /// </summary>
        private Dictionary<string, string> metadata;
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format. Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
    }
}
