using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the request for modifying a run.
/// </summary>
public class RunModifyRequest
{
    /// <summary>
    /// Metadata is the only value this request carries, and a key set twice keeps its last value.
    /// </summary>
    private Dictionary<string, string>? metadata;
    /// <summary>
    /// Gets or sets metadata associated with the request (optional).
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata { get => metadata; set => metadata = value; }
}
