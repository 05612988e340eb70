/*
 * Request body for modifying a run; it carries only string key-value metadata, serialized under
 * the JSON name "metadata".
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class RunModifyRequest
    {
        private Dictionary<string, string> metadata;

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
