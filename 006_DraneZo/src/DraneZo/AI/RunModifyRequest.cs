using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;
/// <summary>
/// Represents the request to modify a run.
/// </summary>
public class RunModifyRequest
{
    /// <summary>
    /// Only metadata can be changed on an existing run; leaving it null sends no new values.
    /// </summary>
    private Dictionary<string, string>? _metadata;

    /// <summary>
    /// Set of 16 key-value pairs that can be attached to an object.
    /// This can be useful for storing additional information about the object in a structured format, and querying for objects via API or the dashboard.
    /// Keys are strings with a maximum length of 64 characters. Values are strings with a maximum length of 512 characters.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string>? Metadata { get => _metadata; set => _metadata = value; }
}
