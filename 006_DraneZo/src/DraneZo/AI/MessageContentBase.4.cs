using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Message content object. Can be represented as text, image_file or image_url type.
/// </summary>
public abstract class MessageContentBase
{
    /// <summary>
    /// Holds the JSON "type" value. The factory methods set only the payload property that matches
    /// it.
    /// </summary>
    [JsonPropertyName("type")]
    public string? MessageContentType { get; set; }

    [JsonPropertyName("image_file")]
    public ImageFile? ImageFile { get; set; }

    [JsonPropertyName("image_url")]
    public ImageUrl? ImageUrl { get; set; }
}
