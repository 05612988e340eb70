using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents a request to modify a run.
/// </summary>
public class RunModifyRequest
{
    /// <summary>
    /// Gets or sets the metadata associated with the run.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }
}
