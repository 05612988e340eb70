using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the fields that can be sent in a https://api.openai.com/v1/threads/{thread_id}/runs/{run_id} request.
/// <see href="https://platform.openai.com/docs/api-reference/runs/modifyRun"/>
/// </summary>
public class RunModifyRequest
{
    /// <summary>
    /// Set of key-value pairs that can be attached to an object. This can be useful for storing additional information about the object in a structured format. Keys can be a maximum of 64 characters long and values can be a maxium of 512 characters long.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }
}
