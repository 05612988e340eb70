using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// This entity represents request parameters for thread message modification.
    /// </summary>
    public class ThreadMessageModifyRequest
    {
        /// <summary>
        /// The 64 and 512 character limits in the summary are not checked here. Any dictionary is
        /// stored as given.
        /// </summary>
        private Dictionary<string, string> metadata;

        /// <summary>
        /// Gets or sets the metadata. Keys are a maximum of 64 characters long and values are a maximum of 512 characters long.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get => metadata; set => metadata = value; }
    }
}
