/*
 * Carries a list of file ids serialized under the file_ids key.
 */
namespace DraneZo.AI
{
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    public class CodeInterpreter
    {
        [JsonPropertyName("file_ids")]
        public List<string> FileIds { get; set; }
    }
}
