using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a request to update an existing run within an OpenAI thread, allowing modification of metadata.
/// </summary>
public class RunModifyRequest
{

    /// <summary>
    /// Gets or sets metadata key-value pairs to associate with the run.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }
}
