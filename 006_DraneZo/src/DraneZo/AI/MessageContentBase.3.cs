using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Base class for message content.
/// </summary>
public abstract class MessageContentBase
{
    /// <summary>
    /// The type of content.
    /// </summary>
    [JsonPropertyName("type")]
    public string MessageContentType { get; set; }

    /// <summary>
    /// Image file description. Used when the content type is an image file.
    /// </summary>
    [JsonPropertyName("image_file")] 
    public ImageFile ImageFile { get; set; }

    /// <summary>
    /// Image link description, used when the content type is an image URL; only one image member is
    /// normally filled.
    /// </summary>
    [JsonPropertyName("image_url")] 
    public ImageUrl ImageUrl { get; set; }
}
