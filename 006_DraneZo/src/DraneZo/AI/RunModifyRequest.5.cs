/*
 * Request body for modifying a run. It carries only a string-to-string map serialized as
 * "metadata", and the dictionary stays null until assigned.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class RunModifyRequest
    {
        private Dictionary<string, string> _metadata;

        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata
        {
            get
            {
                return _metadata;
            }
            set
            {
                _metadata = value;
            }
        }
    }
}
