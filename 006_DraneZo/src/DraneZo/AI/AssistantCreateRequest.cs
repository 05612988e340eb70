namespace DraneZo.AI;

using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// Defines the configuration used when creating an assistant.
/// </summary>
public class AssistantCreateRequest
{
    /// <summary>
    /// Gets or sets the model used by the assistant.
    /// </summary>
    [JsonPropertyName("model")]
    public string Model { get; set; }

    /// <summary>
    /// Gets or sets the name of the assistant.
    /// </summary>
    [JsonPropertyName("name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the description of the assistant.
    /// </summary>
    [JsonPropertyName("description")]
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets the system instructions for the assistant.
    /// </summary>
    [JsonPropertyName("instructions")]
    public string Instructions { get; set; }

    /// <summary>
    /// Gets or sets the tools made available to the assistant.
    /// </summary>
    [JsonPropertyName("tools")]
    public List<Tool> Tools { get; set; }

    /// <summary>
    /// Gets or sets the resources available to assistant tools.
    /// </summary>
    [JsonPropertyName("tool_resources")]
    public ToolResources ToolResources { get; set; }

    /// <summary>
    /// Gets or sets the metadata attached to the assistant.
    /// </summary>
    [JsonPropertyName("metadata")]
    public Dictionary<string, string> Metadata { get; set; }

    /// <summary>
    /// Gets or sets the sampling temperature used by the assistant.
    /// </summary>
    [JsonPropertyName("temperature")]
    public double? Temperature { get; set; }

    /// <summary>
    /// Gets or sets the nucleus sampling probability.
    /// </summary>
    [JsonPropertyName("top_p")]
    public double? TopP { get; set; }

    /// <summary>
    /// Gets or sets the assistant response format.
    /// </summary>
    [JsonPropertyName("response_format")]
    public ResponseFormat ResponseFormat { get; set; }
}
