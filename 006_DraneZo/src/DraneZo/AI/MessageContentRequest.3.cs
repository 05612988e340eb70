using System.Text.Json.Serialization;
using DraneZo.AI;

namespace DraneZo.AI;

/// <summary>
/// Represents a block of message content delivered to or from a large language model.
/// </summary>
public class MessageContentRequest : MessageContentBase
{
    /// <summary>
    /// Text content to be sent to the model. Used when the content type is text.
    /// </summary>
    [JsonPropertyName("text")]
    public string Text { get; set; }

    /// <summary>
    /// Creates a content that references an image file by its file ID
    /// </summary>
    public static MessageContentRequest CreateImageFileContent(string fileId, string detail = "auto")
    {
        // Only ImageFile is set, so ImageUrl and Text stay null and the type string names the
        // filled member.
        return new MessageContentRequest
        {
            MessageContentType = "image_file",
            ImageFile = new ImageFile
            {
                FileId = fileId,
                Detail = detail
            }
        };
    }
    
    /// <summary>
    /// Creates a content that references an image by URL.
    /// </summary>
    public static MessageContentRequest CreateImageUrlContent(string imageUrl, string detail = "auto")
    {
        // Only ImageUrl is set, so ImageFile and Text stay null; detail is passed through
        // unchecked.
        return new MessageContentRequest
        {
            MessageContentType = "image_url",
            ImageUrl = new ImageUrl
            {
                Url = imageUrl,
                Detail = detail
            }
        };
    }
    
    /// <summary>
    /// Creates a text content.
    /// </summary>
    public static MessageContentRequest CreateTextContent(string text)
    {
        // Both image members stay null for text content.
        return new MessageContentRequest
        {
            MessageContentType = "text",
            Text = text
        };
    }
}
