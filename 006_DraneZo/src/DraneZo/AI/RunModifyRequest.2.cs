using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Body for changing a run. Metadata is the only field that can be changed here, and the stated
    /// limits are not checked in this class.
    /// </summary>
    public class RunModifyRequest
    {
        /// <summary>
        /// Set of 16 key-value pairs that can be attached to an object.<br></br>
        /// This can be useful for storing additional information about the object in a structured format.<br></br>
        /// Keys can be a maximum of 64 characters long and values can be a maximum of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get; set; }
    }
}
