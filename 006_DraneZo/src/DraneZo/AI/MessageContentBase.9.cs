/*
 * JSON shape shared by request and response content parts; "type" says which payload property is
 * meaningful.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public abstract class MessageContentBase
{
    [JsonPropertyName("type")]
    public string MessageContentType { get; set; }

    [JsonPropertyName("image_file")]
    public ImageFile ImageFile { get; set; }

    [JsonPropertyName("image_url")]
    public ImageUrl ImageUrl { get; set; }
}
