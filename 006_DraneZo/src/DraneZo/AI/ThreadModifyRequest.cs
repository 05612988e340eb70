using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// This entity represents request parameters for thread modification.
    /// </summary>
    public class ThreadModifyRequest
    {
        /// <summary>
        /// Both fields are optional here and stored by reference. Nothing checks the 64 and 512
        /// character metadata limits before sending.
        /// </summary>
        private ToolResources toolResources;

        /// <summary>
        /// Null and empty dictionaries are distinct values in this object.
        /// </summary>
        private Dictionary<string, string> metadata;

        /// <summary>
        /// Gets or sets the tool resources for tools.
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
        /// Gets or sets the metadata to your thread. Keys are a maximum of 64 characters long and values are a maximum of 512 characters long.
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
