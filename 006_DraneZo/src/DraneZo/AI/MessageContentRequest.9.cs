/*
 * Factory methods build request content parts, each setting "type" to match the one payload it
 * fills and leaving the others null.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI;

public class MessageContentRequest : MessageContentBase
{
    [JsonPropertyName("text")]
    public string Text { get; set; }

    /// <summary>
    /// The image detail level is "auto" when the caller gives none, and the URL builder uses the
    /// same default.
    /// </summary>
    public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto") =>
        new()
        {
            MessageContentType = "image_file",
            ImageFile = new ImageFile
            {
                FileId = fileId,
                Detail = detail
            }
        };

    public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto") =>
        new() 
        {
            MessageContentType = "image_url",
            ImageUrl = new ImageUrl
            {
                Url = imageUrl,
                Detail = detail
            }
        };
    
    /// <summary>
    /// Text parts carry a plain string here, whereas response parts deserialize "text" into a
    /// TextResponse object.
    /// </summary>
    public static MessageContentRequest CreateTextContent(string text) =>
        new() 
        {
            MessageContentType = "text",
            Text = text
        };
}
