using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Message content for requests.
/// </summary>
public class MessageContentRequest : MessageContentBase
{
    /// <summary>
    /// The content of the message.
    /// </summary>
    [JsonPropertyName("text")]
    public string? Text { get; set; }

    /// <summary>
    /// Creates a content object with an image_file.
    /// </summary>
    /// <param name="fileId">The file ID of the image</param>
    /// <param name="detail">The detail of the image.</param>
    public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
    {
        // The image_file content gets only ImageFile; ImageUrl and Text stay null. Detail is
        // "auto" unless a value is passed.
        var content = new MessageContentRequest
        {
            MessageContentType = "image_file",
            ImageFile = new()
            {
                FileId = fileId,
                Detail = detail
            }
        };

        return content;
    }

    /// <summary>
    /// Creates a content object with an image_url.
    /// </summary>
    /// <param name="imageUrl">The URL of the image</param>
    /// <param name="detail">The detail of the image.</param>
    public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
    {
        // The image_url content gets only ImageUrl. The URL is stored as given, with no check
        // here.
        var content = new MessageContentRequest
        {
            MessageContentType = "image_url",
            ImageUrl = new()
            {
                Url =  imageUrl,
                Detail = detail
            }
        };

        return content;

    }

    /// <summary>
    /// Creates a content object with text.
    /// </summary>
    /// <param name="text">The text contained in the message.</param>
    public static MessageContentRequest CreateTextContent(string text)
    {
        // Text content leaves both image objects null.
        var content = new MessageContentRequest
        {
            MessageContentType = "text",
            Text = text
        };

        return content;
    }
}
