using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Request class for modify run.
/// </summary>
public class RunModifyRequest
{
    /// <summary>
    /// Gets or sets the Metadata.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }
}
