namespace DraneZo.AI;

using System.Text.Json.Serialization;

/// <summary>
/// Base class for message content in AI model conversations
/// </summary>
public abstract class MessageContentBase
{
    /// <summary>
    /// Message content type: text, image_file, or image_url.
    /// </summary>
    [JsonPropertyName("type")]
    public string MessageContentType { get; set; }

    /// <summary>
    /// Reference an image File in the content of a message. File is a reference to an uploaded file.
    /// </summary>
    [JsonPropertyName("image_file")]
    public ImageFile ImageFile { get; set; }

    /// <summary>
    /// Reference an image URL in the content of a message.
    /// </summary>
    [JsonPropertyName("image_url")]
    public ImageUrl ImageUrl { get; set; } }
